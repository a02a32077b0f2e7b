/*
 * Runs a function on a thread-pool task and passes its result or error to a handler. When the
 * target object is a WinForms Control, the handler is marshalled onto that control's UI thread.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.Utility
{
    public static class UIExtensions
    {
        public static void Async<T>(this object obj, Func<T> backgroundExecute, Action<T> successHandler,
            Action<AggregateException> errorHandler)
        {

            System.Threading.Tasks.Task.Factory.StartNew(backgroundExecute).ContinueWith(r =>
            {
                // Only RanToCompletion counts as success; any other status passes r.Exception to
                // the error handler.
                if (r.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                {
                    var control = obj as Control;
                    if (control != null && control.InvokeRequired)
                    {
                        control.Invoke((Action)(() => successHandler(r.Result)));
                    }
                    else
                    {
                        successHandler(r.Result);
                    }
                }
                else
                {
                    // Unlike the success path, a Control target is always called through Invoke
                    // here, whether or not InvokeRequired is set.
                    if (obj is Control)
                    {
                        ((Control)obj).Invoke((Action)(() => errorHandler(r.Exception)));
                    }
                    else
                    {
                        errorHandler(r.Exception);
                    }
                }
            });
        }
    }
}
