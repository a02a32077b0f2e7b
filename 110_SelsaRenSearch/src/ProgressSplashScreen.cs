using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace SelsaRen.Search
{
    /// <summary>
    /// This is a splash screen with a progressbar - it may be used to indicate 
    /// to user what is going on in background.
    /// Also, it may be closed by user just with double click.
    /// </summary>
    public class ProgressSplashScreen : Form
    {
        static ProgressSplashScreen m_frmSplash = null;
        static string m_status;
        static bool m_closedSplash;
        static Thread m_thread = null;
        private const int TIMER_INTERVAL = 50;
        private double m_dblOpacityIncrement = .05;
        private double m_dblOpacityDecrement = .08;
        private int m_iActualTicks;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer tmrFading;
        private System.Collections.ArrayList m_alActualTimes = new System.Collections.ArrayList();
        private Janus.Windows.EditControls.UIProgressBar pbSplashProgress;
        private System.Windows.Forms.Timer tmrProgress;
        private static int m_minProgressValue = 0;
        private static int m_maxProgressValueTimerTicker = 100;
        private static int m_maxProgressValueManualTicker = 0;
        private static bool m_useManualProgressBarTicker = false;
        private static int m_progressTickerIncrement = 15;
        private Label lblCancel;
        private IContainer components;

        /// <summary>
        /// Creates splash screen instance
        /// </summary>
        public ProgressSplashScreen()
        {
            InitializeComponent();

            // The form starts fully transparent. At 0.05 per 50 ms tick it reaches full opacity
            // after 20 ticks, about one second.
            this.Opacity = 0;
            this.tmrFading.Interval = TIMER_INTERVAL;
            this.tmrFading.Start();

        }

        /// <summary>
        /// Gets or sets whether splash screen instance is closed
        /// </summary>
        public static bool ClosedSplash
        {
            get { return m_closedSplash; }
            set { m_closedSplash = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrFading = new System.Windows.Forms.Timer(this.components);
            this.pbSplashProgress = new Janus.Windows.EditControls.UIProgressBar();
            this.tmrProgress = new System.Windows.Forms.Timer(this.components);
            this.lblCancel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(14, 20);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(294, 14);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Initializing";
            this.lblStatus.DoubleClick += new System.EventHandler(this.SplashScreen_DoubleClick);
            // 
            // tmrFading
            // 
            this.tmrFading.Tick += new System.EventHandler(this.timerFading_Tick);
            // 
            // pbSplashProgress
            // 
            this.pbSplashProgress.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.pbSplashProgress.Location = new System.Drawing.Point(13, 36);
            this.pbSplashProgress.Name = "pbSplashProgress";
            this.pbSplashProgress.Size = new System.Drawing.Size(295, 20);
            this.pbSplashProgress.TabIndex = 1;
            // 
            // tmrProgress
            // 
            this.tmrProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // lblCancel
            // 
            this.lblCancel.AutoSize = true;
            this.lblCancel.Location = new System.Drawing.Point(189, 21);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new System.Drawing.Size(118, 13);
            this.lblCancel.TabIndex = 2;
            this.lblCancel.Text = "Press escape to cancel";
            this.lblCancel.Visible = false;
            // 
            // ProgressSplashScreen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(318, 78);
            this.Controls.Add(this.lblCancel);
            this.Controls.Add(this.pbSplashProgress);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ProgressSplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreen";
            this.DoubleClick += new System.EventHandler(this.SplashScreen_DoubleClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SplashScreen_KeyDown);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ProgressSplashScreen_PreviewKeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shows a splash screen with desired status.
        /// </summary>
        /// <param name="status">Status string that will be shown in splash screen</param>
        /// <param name="manualProgressTicks">
        /// Gets or sets whether progress bar in splash screen progresses automatically
        /// or it should be progressed manually
        /// </param>
        /// <param name="progressMaxValue">
        /// Gets or sets progress bar's max value
        /// </param>
        public static void ShowSplashScreen(string status, bool manualProgressTicks, int progressMaxValue)
        {
            // Only one splash can exist at a time. A second call is ignored along with its
            // arguments.
            if (m_frmSplash != null)
                return;

            m_closedSplash = false;
            // A null or empty status falls back to the default initializer text.
            m_status = String.IsNullOrEmpty(status) ? SelsaRen.Search.Properties.GuiStrings.INITIALIZER_TEXT : status;
            m_useManualProgressBarTicker = manualProgressTicks;
            m_maxProgressValueManualTicker = progressMaxValue;
            m_thread = new Thread(new ThreadStart(ProgressSplashScreen.ShowForm));
            // As a background thread it does not keep the process alive after the main thread
            // ends.
            m_thread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment on the thread that runs the message
            // loop.
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.Start();
            // Wait here until the splash thread has built the form and its window handle exists.
            // Until then SplashForm is null, and Invoke on a control without a handle throws, so
            // later SetStatus or ProgressBarTick calls from the caller depend on this wait. It
            // polls every 50 ms.
            while (m_frmSplash == null || !m_frmSplash.IsHandleCreated)
                Thread.Sleep(TIMER_INTERVAL);
        }

        public static void SetLabelDelegate()
        {
            LabelVisibility.LabelVisibleDelegate = new Action<bool>((new LabelVisibility(SplashForm)).SetLabelVisible);
        }

        /// <summary>
        /// Shows a splash screen with desired status.
        /// </summary>
        /// <param name="status">Status string that will be shown in splash screen</param>
        /// <param name="manualProgressTicks">
        /// Gets or sets whether progress bar in splash screen progresses automatically
        /// or it should be progressed manually
        /// </param>
        /// <param name="progressMaxValue">
        /// Gets or sets progress bar's max value
        /// </param>
        /// <param name="showLabel">
        /// Whether the cancel hint label is shown
        /// </param>
        public static void ShowSplashScreen(string status, bool manualProgressTicks, int progressMaxValue, bool showLabel)
        {
            if (m_frmSplash != null)
                return;

            m_closedSplash = false;
            m_status = String.IsNullOrEmpty(status) ? SelsaRen.Search.Properties.GuiStrings.INITIALIZER_TEXT : status;
            m_useManualProgressBarTicker = manualProgressTicks;
            m_maxProgressValueManualTicker = progressMaxValue;
            m_thread = new Thread(new ParameterizedThreadStart(ProgressSplashScreen.ShowForm));
            m_thread.IsBackground = true;
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.Start(showLabel);

            while (m_frmSplash == null || !m_frmSplash.IsHandleCreated)
                Thread.Sleep(TIMER_INTERVAL);
        }

       
        /// <summary>
        /// Initializes splash screen form and shows it - run on a different thread
        /// </summary>
        private static void ShowForm(object data)
        {
            m_frmSplash = new ProgressSplashScreen();
            ProgressSplashScreen.SetLabelDelegate();
            // data is a boxed bool only when the form is started from the overload that takes
            // showLabel.
            if (LabelVisibility.LabelVisibleDelegate != null && data is bool)
            {
                bool showLabel = (bool)data;
                LabelVisibility.LabelVisibleDelegate(showLabel);
            }

            SetStatus(m_status, m_useManualProgressBarTicker, m_maxProgressValueManualTicker);
            
            // This runs the message loop on the splash thread and returns when the form closes.
            Application.Run(m_frmSplash);
        }

        internal class LabelVisibility
        {
            ProgressSplashScreen pss;
            static private Action<bool> labelVisibleDelegate;

            public LabelVisibility(ProgressSplashScreen splashScreen)
            {
                this.pss = splashScreen;
            }

            public void SetLabelVisible(bool visible)
            {
                // The label belongs to the splash thread, so calls from other threads are
                // marshalled to it.
                if (pss.lblCancel.InvokeRequired)
                    pss.lblCancel.Invoke((new Action(delegate () { SetLabelVisible(visible); })));
                else
                    pss.lblCancel.Visible = visible;
            }

            public static Action<bool> LabelVisibleDelegate
            {
                get { return labelVisibleDelegate; }
                set { labelVisibleDelegate = value; }
            }
            private delegate void SetVisible(bool visible);
        }

        /// <summary>
        /// Sets current status
        /// </summary>
        public static void SetStatus(string newStatus)
        {
            // Passing false switches the bar back to timer mode and restarts the timer, even if
            // the splash was shown in manual mode.
            SetStatus(newStatus, false, 0);
        }

        /// <summary>
        /// Sets status with specified progress bar
        /// </summary>
        /// <param name="status">Status string that will be shown in splash screen</param>
        /// <param name="manualProgressTicks">
        /// Gets or sets whether progress bar in splash screen progresses automatically
        /// or it should be progressed manually
        /// </param>
        /// <param name="progressMaxValue">
        /// Gets or sets progress bar's max value
        /// </param>
        public static void SetStatus(string status, bool manualProgressTicks, int progressMaxValue)
        {
            m_status = status;
            // The status is stored before this check, so a call made before the form exists is
            // still shown once ShowForm reads it.
            if (m_frmSplash == null)  
                return;

            if (m_frmSplash.InvokeRequired)
            {
                m_frmSplash.Invoke((MethodInvoker)(() => SetStatus(status, manualProgressTicks, progressMaxValue)));
                return;
            }

            //Set progress bar
            if (manualProgressTicks == true)
            {
                //Note that when progressbar should be modified in specific ways, timer should be stopped,
                //otherwise there may occure unpredictable timer behavior
                ProgressSplashScreen.SplashForm.tmrProgress.Stop();
                ProgressSplashScreen.SplashForm.pbSplashProgress.Minimum = m_minProgressValue;
                ProgressSplashScreen.SplashForm.pbSplashProgress.Maximum = progressMaxValue;

                ProgressSplashScreen.SplashForm.pbSplashProgress.Value = ProgressSplashScreen.SplashForm.pbSplashProgress.Minimum;
            }
            else
            {
                ProgressSplashScreen.SplashForm.pbSplashProgress.Minimum = m_minProgressValue;
                ProgressSplashScreen.SplashForm.pbSplashProgress.Maximum = m_maxProgressValueTimerTicker;
                // tmrProgress has no Interval set, so it ticks at the Windows Forms default of 100
                // ms.
                ProgressSplashScreen.SplashForm.tmrProgress.Start();
            }
        }

        public static ProgressSplashScreen SplashForm
        {
            get { return m_frmSplash; }
        }

        /// <summary>
        /// Initializes splash screen form and shows it - run on a different thread
        /// </summary>
        private static void ShowForm()
        {
            m_frmSplash = new ProgressSplashScreen();
            SetStatus(m_status, m_useManualProgressBarTicker, m_maxProgressValueManualTicker);
            Application.Run(m_frmSplash);
        }

        /// <summary>
        /// Gradually closes splash screen
        /// </summary>
        public static void CloseForm()
        {
            // A form that was already closed through Escape or a double click is disposed, so it
            // is left alone.
            if (!(m_frmSplash == null || m_frmSplash.IsDisposed))
                m_frmSplash.m_dblOpacityIncrement = -m_frmSplash.m_dblOpacityDecrement;
            m_thread = null;
            // The statics are cleared at once, so a new ShowSplashScreen may start while the old
            // window is still fading. From here on SplashForm is null, and ProgressBarTick does
            // not check for that.
            m_frmSplash = null;
        }

        private void timerFading_Tick(object sender, System.EventArgs e)
        {
            // The status is copied from the static field on every tick because this timer keeps
            // running after the fade-in. A SetStatus call from any thread therefore appears within
            // one tick without Invoke.
            lblStatus.Text = m_status;

            //fade in 
            if (m_dblOpacityIncrement > 0)
            {
                m_iActualTicks += 1;

                if (this.Opacity < 1)
                {
                    this.Opacity += m_dblOpacityIncrement;
                }
            }
            else
            {
                //fade out
                if (this.Opacity > 0)
                {
                    this.Opacity += m_dblOpacityIncrement;
                }
                else
                {
                    this.tmrFading.Stop();
                    this.Close();
                }
            }
        }

        private void SplashScreen_DoubleClick(object sender, System.EventArgs e)
        {
            if (ProgressSplashScreen.SplashForm.InvokeRequired)
            {
                ProgressSplashScreen.SplashForm.Invoke((MethodInvoker)(() => ProgressSplashScreen.SplashForm.Close()));
                return;
            }

            // ClosedSplash lets the caller detect that the user cancelled. Close ends the message
            // loop at once, with no fade.
            m_closedSplash = true;
            ProgressSplashScreen.SplashForm.Close();
        }

        private void timerProgress_Tick(object sender, EventArgs e)
        {
            if (pbSplashProgress.InvokeRequired)
            {
                ProgressSplashScreen.SplashForm.pbSplashProgress.Invoke((MethodInvoker)(() => ProgressBarTimerIncrease()));
            }
            else
            {
                ProgressBarTimerIncrease();
            }
        }

        private void ProgressBarTimerIncrease()
        {
            //If max progress is reached, it wraps to min progress
            if((pbSplashProgress.Value + m_progressTickerIncrement) > (pbSplashProgress.Maximum)  )
            {
                pbSplashProgress.Value = pbSplashProgress.Minimum;
            }
            else
            {
                pbSplashProgress.Value = pbSplashProgress.Value + m_progressTickerIncrement;
            }
        }

        /// <summary>
        /// One tick of progress bar - used when only progress bar should be progressed
        /// </summary>
        public static void ProgressBarTick()
        {
            if (ProgressSplashScreen.SplashForm.pbSplashProgress.InvokeRequired)
            {
                ProgressSplashScreen.SplashForm.pbSplashProgress.Invoke((MethodInvoker)(() => ProgressBarManualIncrease()));
            }
            else
            {
                ProgressBarManualIncrease();
            }
        }

        private static void ProgressBarManualIncrease()
        {
            //If max progress is reached, it wraps to min progress
            if ( (ProgressSplashScreen.SplashForm.pbSplashProgress.Value) >= (ProgressSplashScreen.SplashForm.pbSplashProgress.Maximum) )
            {
                ProgressSplashScreen.SplashForm.pbSplashProgress.Value = ProgressSplashScreen.SplashForm.pbSplashProgress.Minimum;
            }
            else
            {
                ProgressSplashScreen.SplashForm.pbSplashProgress.Value++;
            }
        }

        private void SplashScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (ProgressSplashScreen.SplashForm.InvokeRequired)
                {
                    ProgressSplashScreen.SplashForm.Invoke((MethodInvoker)(() => ProgressSplashScreen.SplashForm.Close()));
                    return;
                }

                m_closedSplash = true;
                ProgressSplashScreen.SplashForm.Close();
            }
        }

        private void ProgressSplashScreen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marking Escape as an input key makes sure KeyDown receives it. With KeyPreview set,
            // the form sees it even when a child control has focus.
            if (e.KeyCode == Keys.Escape)
                e.IsInputKey = true;
        }
    }
}
