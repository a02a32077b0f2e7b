using System;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Forms;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// Runs a step behind the progress window, as the login controls' validation does.
    /// </summary>
    internal static class Utility
    {
        public static void ShowProgress(IWin32Window owner, string caption, string text, Action<ProgressFormInternal> action)
        {
            using (var progress = new ProgressFormInternal())
            {
                progress.Text = caption;
                progress.ProgressFunction += form => action(form);
                progress.UpdateProgressText(text);
                progress.ShowDialog(owner);
            }
        }
    }
}
