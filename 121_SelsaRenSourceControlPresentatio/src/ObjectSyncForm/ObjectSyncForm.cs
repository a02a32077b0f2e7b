// Gen B's sync review (a sync result's summaries, errors and script; OK applies it) and its error report; shown in
// 200's sync dialog.
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.SourceControl.Domain;

namespace SelsaRen.SourceControl.Presentation.ObjectSyncForm
{
    public static class ObjectSyncForm
    {
        public static DialogResult ShowForm(SyncResult syncResult, string title = null)
        {
            using (var form = new SelsaRen.SourceControlUI.UI.Forms.ObjectSyncForm(syncResult.Summaries.ToArray(), new Warning[0],
                syncResult.Errors, syncResult.SynchronizationScript, false, false))
            {
                form.ShowOpenScriptButton = false;
                if (!string.IsNullOrEmpty(title))
                    form.Text = title;
                return form.ShowDialog();
            }
        }

        public static void ShowErrorsInForm(IWin32Window owner, string errors)
        {
            using (var form = new SelsaRen.SourceControlUI.UI.Forms.ObjectSyncForm(new Summary[0], new Warning[0],
                new[] { errors }, string.Empty, false, true))
            {
                form.ShowOpenScriptButton = false;
                form.ShowDialog(owner);
            }
        }
    }
}
