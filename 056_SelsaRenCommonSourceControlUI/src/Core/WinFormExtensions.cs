/*
 * Runs an action on the control's UI thread: through a blocking Invoke from other threads,
 * otherwise directly.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Core
{
    public static class WinFormExtensions
    {
        public static void InvokeIfRequired(this Control control, MethodInvoker action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
