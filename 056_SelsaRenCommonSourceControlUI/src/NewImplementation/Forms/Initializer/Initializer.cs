/*
 * Shows a progress form on its own background STA thread, so it keeps running while the calling
 * thread is busy. Start records the text, sets Started and launches Worker. Worker builds the form
 * with that text and the Waiter loop, shows it modally, then clears the form and signals the reset
 * event. Stop clears Started, which ends the Waiter loop, then blocks on the event until Worker
 * has finished. SetCaption forwards text to the form on the form's own thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer
{
    // Usage:
    //   Initializer.Start("comment");
    //   Initializer.SetCaption("new comment");
    //   Initializer.Stop();

    public static class Initializer
    {
        private static InitializerForm s_initForm;
        private static ManualResetEvent s_resetEvent;
        private static Thread s_workThread;

        public static string Text { get; private set; } = "Initializing...";
        public static bool Started { get; private set; }
        public static string Theme { get; set; }

        public static async void Start(string text = "")
        {
            // A repeated Start first waits for the earlier form thread to finish, so the static
            // fields are not overwritten while it still uses them.
            if (Started)
            {
                Stop();
            }

            Text = string.IsNullOrEmpty(text) ? "Initializing..." : text;

            Started = true;

            s_workThread = new Thread(Worker) { IsBackground = true };
            // WinForms forms need a single-threaded apartment, and the apartment state must be set
            // before the thread starts.
            s_workThread.SetApartmentState(ApartmentState.STA);
            s_resetEvent = new ManualResetEvent(false);
            s_workThread.Start();

            // delay for form activation
            await Task.Delay(500);
        }

        public static void SetCaption(string caption)
        {
            if (!Started || s_initForm is null)
            {
                return;
            }

            if (s_initForm.InvokeRequired)
            {
                // Invoke blocks until the nested call has run on the form's thread, where
                // InvokeRequired is false.
                s_initForm.Invoke(new MethodInvoker(() => { SetCaption(caption); }));
                return;
            }

            s_initForm?.SetCaption(caption);
        }

        public static void Stop()
        {
            if (!Started)
            {
                return;
            }

            Started = false;

            if (s_workThread == null)
            {
                return;
            }

            // Blocks until Worker sets the event after ShowDialog has returned.
            s_resetEvent.WaitOne();
            s_workThread = null;
        }

        private static void Waiter()
        {
            while (Started)
            {
                Application.DoEvents();
                // 020 is the decimal 20 in C#, so the loop polls every 20 ms.
                Thread.Sleep(020);
            }
        }

        private static void Worker()
        {
            try
            {
                s_initForm = new InitializerForm(Text, Waiter);

                s_initForm.ShowDialog();
                s_initForm = null;

                s_resetEvent.Set();
            }
            catch (ThreadAbortException)
            {
                if (s_initForm is not null)
                {
                    s_initForm.Close();
                    s_initForm = null;
                }
            }
        }
    }
}
