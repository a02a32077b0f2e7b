// The "please wait" window the add-in shows while a long step runs (Text, Start, Started, Stop).
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.SourceControlUI.UI.Forms.Utility
{
    public static class Initializer
    {
        static Form s_form;
        static Thread s_thread;

        public static string Text { get; set; } = "Initializing...";

        public static bool Started { get; private set; }

        public static void Start()
        {
            if (Started)
                Stop();
            Started = true;
            var ready = new ManualResetEvent(false);
            s_thread = new Thread(() =>
            {
                s_form = new Form { Text = Text, Width = 320, Height = 80, StartPosition = FormStartPosition.CenterScreen, ControlBox = false, ShowInTaskbar = false };
                s_form.Controls.Add(new Label { Text = Text, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
                s_form.Shown += (s, e) => ready.Set();
                Application.Run(s_form);
            }) { IsBackground = true };
            s_thread.SetApartmentState(ApartmentState.STA);
            s_thread.Start();
            ready.WaitOne(2000);
        }

        public static void Stop()
        {
            if (!Started)
                return;
            Started = false;
            var form = s_form;
            if (form != null && form.IsHandleCreated)
                form.BeginInvoke(new MethodInvoker(form.Close));
            s_form = null;
            s_thread = null;
        }
    }
}
