/*
 * Shows a progress form on its own STA background thread while startup work runs. Start launches
 * the thread, which builds the form and pumps its messages every 200 ms. Stop clears the flag and
 * waits for the thread to close the form.
 */
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.Initializer
{
    public static class Initializer
    {
        private static Thread s_workThread = null;
        private static InitializerForm s_initForm = null;
        /// <summary>
        /// Read only when the form is built, so Text must be set before Start to change the caption
        /// shown.
        /// </summary>
        private static string s_text = Properties.GuiStrings.INITIALIZING;
        private static bool s_started = false;

        private static void Worker()
        {
            try
            {
                s_initForm = new InitializerForm(s_text);
                s_initForm.Show();
                while (s_started)
                {
                    //Needed to display anything on the plugin window.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(200);
                }
                s_initForm.Close();
                s_initForm = null;
            }
            catch (System.Threading.ThreadAbortException)
            {
                if (s_initForm != null)
                {
                    s_initForm.Close();
                    s_initForm = null;
                }
            }
        }

        public static string Text
        {
            get { return s_text; }
            set { s_text = value; }
        }
        public static void Start()
        {
            // Calling Start twice first stops the running form, so only one thread and form exist.
            if (s_started)
            {
                Stop();
            }
            s_started = true;
            s_workThread = new Thread(Worker);
            s_workThread.IsBackground = true;
            s_workThread.SetApartmentState(ApartmentState.STA);
            s_workThread.Start();
        }

        public static bool Started { get { return s_started; } }

        public static void Stop()
        {
            s_started = false;
            if (s_workThread != null)
            {
                // Blocks until the worker sees the cleared flag and closes the form, which can
                // take up to one 200 ms sleep.
                s_workThread.Join();
                s_workThread = null;
            }
        }
    }
}
