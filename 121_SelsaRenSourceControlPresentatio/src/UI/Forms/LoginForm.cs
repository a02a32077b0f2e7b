// Gen B's log-on prompt, shown when a link's repository refuses its saved credentials (the new ones are kept in the
// link and the options saved); shown in 200's log-on dialog on the UI thread.
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControlTool.ViewModel;
using SelsaRen.SourceControlUI.UI.Forms;

namespace SelsaRen.SourceControl.Presentation.UI.Forms
{
    public static class LoginForm
    {
        public static void Show(IWin32Window owner, SourceControlConnectionInfo sourceControlConnectionInfo,
            SynchronizationContext synchronizationContext)
        {
            SendOrPostCallback prompt = state =>
            {
                using (var form = new NativeLogonForm(sourceControlConnectionInfo.Username,
                    new SourceControlConnectionInfoViewModel((ScConnectionInfo)sourceControlConnectionInfo)))
                {
                    if (form.ShowDialog(owner) != DialogResult.OK)
                        return;

                    sourceControlConnectionInfo.Username = form.Username;
                    sourceControlConnectionInfo.Password = form.Password;
                    sourceControlConnectionInfo.StoreEncryptedPassword = form.RememberPassword;
                    NewApplicationOptions.Instance.Save();
                }
            };

            if (synchronizationContext == null || synchronizationContext == SynchronizationContext.Current)
                prompt(null);
            else
                synchronizationContext.Send(prompt, null);
        }
    }
}
