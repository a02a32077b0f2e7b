/*
 * Shows a progress splash window on its own background STA thread, running its own message loop
 * through Application.Run, while the caller's thread keeps working. Static fields carry the status
 * text, progress mode and current form between the two threads; ShowSplashScreen creates the form
 * and polls until its handle exists, SetStatus and ProgressBarTick drive the bar, and CloseForm
 * starts the fade-out. A 50 ms fading timer fades the form in, copies the status text into the
 * label and closes the form once fading ends. OnClosed sets ClosedSplash, which lets a later
 * ShowSplashScreen start a new splash.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;

namespace SelsaRen.Search.Forms
{
	public partial class ProgressSplashScreen : DevExpress.XtraEditors.XtraForm
	{
		private const int PROGRESS_TICKER_INCREMENT = 15;
		private const int TIMER_INTERVAL = 50;
		private const int MIN_PROGRESS_VALUE = 0;
		private const int MAX_PROGRESS_VALUE_TIMER_TICKER = 100;
		private static ProgressSplashScreen s_frmSplash;
		/// <summary>
		/// True while no splash form is alive; it becomes false when a thread is started and
		/// becomes true again in OnClosed.
		/// </summary>
		private static bool s_closedSplash = true;
		private static string s_status;
		private static Thread s_thread;
		private static bool s_useManualProgressBarTicker;
		private static int s_maxProgressValueManualTicker;
		private int m_iActualTicks = 0;
		private readonly System.Collections.ArrayList m_alActualTimes = new System.Collections.ArrayList();
		/// <summary>
		/// Each fade tick adds the increment to Opacity; CloseForm replaces the increment with the
		/// negated decrement, so a positive increment means fading in.
		/// </summary>
		private double m_dblOpacityDecrement = 0.08;
		private double m_dblOpacityIncrement = 0.05;
		public static event Action<object> StopLoading;
		/// <summary>
		/// The form starts fully transparent and the fading timer raises its opacity by 0.05 every
		/// 50 ms, reaching 1 after about 20 ticks (one second).
		/// </summary>
		public ProgressSplashScreen()
        {
            InitializeComponent();
			Opacity = 0.0;
			tmrFading.Interval = TIMER_INTERVAL;
			tmrFading.Start();
            IsClosedFromCode = false;
        }

        public bool IsClosedFromCode { set; get; }

		public static bool ClosedSplash
		{
			get
			{
				return s_closedSplash;
			}

			set
			{
				s_closedSplash = value;
			}
		}

		public static ProgressSplashScreen SplashForm
		{
            get
            {
                return s_frmSplash;
            }
        }

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;

				cp.ExStyle = cp.ExStyle | 0x00000008;     // Turn on WS_EX_TOPMOST; set style for the always-on-top windows to be topmost.

				return cp;
			}
		}

		/// <summary>
		/// Lets the form appear without taking activation from the window the user is working in.
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Marks the close as code-driven so OnClosed does not raise StopLoading, and turns the
		/// fade direction negative. Clearing the static references lets the next ShowSplashScreen
		/// build a new form, and it waits there until OnClosed has set ClosedSplash.
		/// </summary>
		public static void CloseForm()
		{
            if (s_frmSplash != null && !s_frmSplash.IsDisposed)
            {
                s_frmSplash.IsClosedFromCode = true;

                s_frmSplash.m_dblOpacityIncrement = -s_frmSplash.m_dblOpacityDecrement;
            }

            s_thread = null;
			s_frmSplash = null;
		}

		/// <summary>
		/// Marshals onto the splash thread when needed; SplashForm must be non-null, so this is
		/// only valid between showing and CloseForm.
		/// </summary>
		public static void ProgressBarTick()
		{
			if (SplashForm.pbSplashProgress.InvokeRequired)
			{
				SplashForm.pbSplashProgress.Invoke((MethodInvoker) delegate
				                                                   {
                                                                       ProgressBarManualIncrease();
				                                                   });
			}
			else
			{
                ProgressBarManualIncrease();
			}
		}


        public static void SetLabelDelegate()
        {
            LabelVisibility.LabelVisibleDelegate = new LabelVisibility(SplashForm).SetLabelVisible;
        }

		public static void SetStatus(string newStatus)
		{
			SetStatus(newStatus, false, 0);
		}

		/// <summary>
		/// The status text is always stored, even with no form, so the fade timer shows it once a
		/// form exists. Manual mode stops the timer and resets the bar to 0..progressMaxValue for
		/// the caller to step with ProgressBarTick; otherwise the range is 0..100 and tmrProgress
		/// advances the bar.
		/// </summary>
		public static void SetStatus(string status, bool manualProgressTicks, int progressMaxValue)
		{
			s_status = status;
			if (s_frmSplash == null) return;

			if (manualProgressTicks)
			{
				if (SplashForm.pbSplashProgress.InvokeRequired)
				{
					SplashForm.pbSplashProgress.Invoke((MethodInvoker) delegate { SetStatus(status, manualProgressTicks, progressMaxValue); });
					return;
				}
				SplashForm.tmrProgress.Stop();
				SplashForm.pbSplashProgress.Properties.Minimum = MIN_PROGRESS_VALUE;
				SplashForm.pbSplashProgress.Properties.Maximum = progressMaxValue;

				SplashForm.pbSplashProgress.Position = SplashForm.pbSplashProgress.Properties.Minimum;

				return;
			}

			SplashForm.pbSplashProgress.Properties.Minimum = MIN_PROGRESS_VALUE;
			SplashForm.pbSplashProgress.Properties.Maximum = MAX_PROGRESS_VALUE_TIMER_TICKER; ;
			SplashForm.tmrProgress.Start();
		}

		/// <summary>
		/// If a splash already exists, only the status and close flag are updated. Otherwise it
		/// waits for any earlier splash to finish closing, starts the form thread and blocks,
		/// polling every 50 ms, until the form's handle is created so later calls can Invoke on it.
		/// </summary>
		public static void ShowSplashScreen(string status, bool manualProgressTicks, int progressMaxValue)
		{
			if (s_frmSplash != null)
			{
                s_frmSplash.IsClosedFromCode = false;
				s_status = status;
				return;
			}

			s_status = string.IsNullOrEmpty(status) ? "Loading database objects" : status;
			s_useManualProgressBarTicker = manualProgressTicks;
			s_maxProgressValueManualTicker = progressMaxValue;
			// If an earlier splash has not finished closing, this waits for it to close before
			// a new form is created.
			while (!s_closedSplash) Thread.Sleep(TIMER_INTERVAL);
			if (s_closedSplash)
			{
				s_closedSplash = false;
				s_thread = new Thread(new ThreadStart(ShowForm));
				s_thread.IsBackground = true;
				s_thread.SetApartmentState(ApartmentState.STA);
				s_thread.Start();
				while (s_frmSplash == null || !s_frmSplash.IsHandleCreated) Thread.Sleep(TIMER_INTERVAL);
			}
			else
			{
				SetStatus(s_status, s_useManualProgressBarTicker, MAX_PROGRESS_VALUE_TIMER_TICKER);
			}
		}

        /// <summary>
        /// Unlike the other overload, this does not wait for a previous splash to close and leaves
        /// the status unchanged when a form exists; showLabel is passed to ShowForm to set the
        /// cancel label's visibility.
        /// </summary>
        public static void ShowSplashScreen(string status, bool manualProgressTicks, int progressMaxValue, bool showLabel)
        {
            if (s_frmSplash != null)
            {
                s_frmSplash.IsClosedFromCode = false;
                return;
            }


            s_closedSplash = false;
            s_status = string.IsNullOrEmpty(status) ? "Loading database objects" : status;
            s_useManualProgressBarTicker = manualProgressTicks;
            s_maxProgressValueManualTicker = progressMaxValue;
            s_thread = new Thread(new ParameterizedThreadStart(ShowForm));
            s_thread.IsBackground = true;
            s_thread.SetApartmentState(ApartmentState.STA);
            s_thread.Start(showLabel);
            while (s_frmSplash == null || !s_frmSplash.IsHandleCreated)
            {
                Thread.Sleep(TIMER_INTERVAL);
            }
        }


        /// <summary>
        /// Wraps a form so a plain Action&lt;bool&gt; can toggle its cancel label from any thread;
        /// the static delegate is replaced each time SetLabelDelegate runs.
        /// </summary>
        internal class LabelVisibility
        {
            delegate void SetVisible(bool visible);
            private readonly ProgressSplashScreen pss;

            public LabelVisibility(ProgressSplashScreen splashScreen)
            {
                pss = splashScreen;
            }

            public static Action<bool> LabelVisibleDelegate { get; set; }

            public void SetLabelVisible(bool visible)
            {
                if (pss.lblCancel.InvokeRequired)
                {
                    pss.lblCancel.Invoke((Action) (() => SetLabelVisible(visible)));
                }
                else
                {
                    pss.lblCancel.Visible = visible;
                }
            }
        }

		/// <summary>
		/// Steps by one and wraps: with Maximum 3 the positions run 0, 1, 2, 3, 0.
		/// </summary>
		private static void ProgressBarManualIncrease()
		{
			if (SplashForm.pbSplashProgress.Position >=
				SplashForm.pbSplashProgress.Properties.Maximum)
			{
				SplashForm.pbSplashProgress.Position = SplashForm.pbSplashProgress.Properties.Minimum;
			}
			else
			{
				SplashForm.pbSplashProgress.Position += 1;
			}
		}

        /// <summary>
        /// Runs on the splash thread; s_frmSplash must be assigned before SetLabelDelegate, which
        /// reads SplashForm. data is a bool only when started from the four-argument overload.
        /// </summary>
        private static void ShowForm(object data)
        {
            s_frmSplash = new ProgressSplashScreen();
            SetLabelDelegate();
            if (LabelVisibility.LabelVisibleDelegate != null)
            {
                if (data is bool)
                {
                    var showLabel = (bool) data;
                    LabelVisibility.LabelVisibleDelegate(showLabel);
                }
                
            }
            
            SetStatus(s_status, s_useManualProgressBarTicker, s_maxProgressValueManualTicker);
            Application.Run(s_frmSplash);
        }

		private static void ShowForm()
		{

			s_frmSplash = new ProgressSplashScreen();
			SetStatus(s_status, s_useManualProgressBarTicker, s_maxProgressValueManualTicker);
			Application.Run(s_frmSplash);
		}

		/// <summary>
		/// Steps by 15 within 0..100 and wraps when the next step would pass Maximum: 0, 15, ...,
		/// 90, then 105 &gt; 100 resets to 0.
		/// </summary>
		private void ProgressBarTimerIncrease()
		{
			if (pbSplashProgress.Position + PROGRESS_TICKER_INCREMENT > pbSplashProgress.Properties.Maximum)
			{
				pbSplashProgress.Position = pbSplashProgress.Properties.Minimum;
			}
			else
			{
				pbSplashProgress.Position += PROGRESS_TICKER_INCREMENT;
			}
		}


        /// <summary>
        /// Marks Escape as an input key so it reaches KeyDown instead of being treated as a dialog
        /// key.
        /// </summary>
        private void ProgressSplashScreen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.IsInputKey = true;
            }
        }

		/// <summary>
		/// A user close: IsClosedFromCode stays false, so OnClosed raises StopLoading.
		/// </summary>
		private void SplashScreen_DoubleClick(object sender, EventArgs e)
		{
		    if (SplashForm.InvokeRequired)
		    {
                SplashForm.Invoke((MethodInvoker)delegate { SplashForm.Close(); });
		    }
		    else
		    {
                ClosedSplash = true;
                SplashForm.Close();
		    }
		}

		private void SplashScreen_KeyDown(object sender, KeyEventArgs e)
		{

		}

		/// <summary>
		/// While the increment is positive the form fades in. After the direction flips, fading
		/// continues only while s_frmSplash still refers to a form; because CloseForm clears it,
		/// the next tick after CloseForm takes the last branch, stops the timer and closes.
		/// </summary>
		private void timerFading_Tick(object sender, EventArgs e)
		{
            lblStatus.Text = s_status;
			if (m_dblOpacityIncrement > 0 && s_frmSplash != null)
			{
                m_iActualTicks++;
                if (Opacity < 1)
                {
                    Opacity += m_dblOpacityIncrement;
                }
			}
            else if (Opacity > 0 && s_frmSplash != null)
			{
                Opacity += m_dblOpacityIncrement;

			}
            else
			{
				tmrFading.Stop();
				Close();
			}
		}

		private void timerProgress_Tick(object sender, EventArgs e)
		{
			if (pbSplashProgress.InvokeRequired)
			{
				SplashForm.pbSplashProgress.Invoke((MethodInvoker)(delegate { ProgressBarTimerIncrease(); }));
			}
			else
			{
				ProgressBarTimerIncrease();
			}
		}

		/// <summary>
		/// Any theme other than the two named ones falls back to the Blue skin.
		/// </summary>
		private void ApplyTheme()
		{
			string selectedTheme = SelsaRen.Search.Options.ApplicationOptions.Instance.Theme;
			if (selectedTheme == "Visual Studio 2013 Dark")
			{
				SkinManager.EnableFormSkins();
				UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Dark";
			}
			else if (selectedTheme == "Visual Studio 2013 Light")
			{
				SkinManager.EnableFormSkins();
				UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Light";
			}		
			else
			{
				SkinManager.EnableFormSkins();
				UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Blue";
			}
		}

	    /// <summary>
	    /// StopLoading is raised only for closes not started by CloseForm, such as a double-click.
	    /// ClosedSplash is set here, so a waiting ShowSplashScreen continues only after the form
	    /// has really closed.
	    /// </summary>
	    protected override void OnClosed (EventArgs e)
	    {
            if (!IsClosedFromCode)
            {
                if (StopLoading != null) StopLoading(null);
            }

	        ClosedSplash = true;

	        base.OnClosed (e);
	    }

        private void ProgressSplashScreen_Shown(object sender, EventArgs e)
        {
            this.Focus();
            ApplyTheme();
        }

    }
}
