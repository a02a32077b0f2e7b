using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Complete.Forms
{
	/// <summary>
	/// The loading splash the autocomplete (AutocompleteHelper, AddinIntegrator) shows while a database's objects
	/// load: a status line on its own UI thread; a
	/// double-click closes it and raises StopLoading.
	/// </summary>
	public class ProgressSplashScreen : Form
	{
		private static ProgressSplashScreen s_frmSplash;
		private static bool s_closedSplash = true;
		private static string s_status;
		private readonly Label m_lblStatus;
		private bool m_isClosedFromCode;

		public static event Action<object> StopLoading;

		public ProgressSplashScreen()
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Size = new Size(360, 80);
			m_lblStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = s_status };
			m_lblStatus.DoubleClick += (sender, e) => Close();
			DoubleClick += (sender, e) => Close();
			Controls.Add(m_lblStatus);
		}

		public static bool ClosedSplash
		{
			get { return s_closedSplash; }
			set { s_closedSplash = value; }
		}

		public static void ShowSplashScreen(string status, bool manualProgressTicks, int progressMaxValue)
		{
			s_status = status;
			if (s_frmSplash != null)
			{
				SetStatus(status);
				return;
			}

			s_closedSplash = false;
			var thread = new Thread(() =>
				{
					s_frmSplash = new ProgressSplashScreen();
					Application.Run(s_frmSplash);
				});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		public static void SetStatus(string newStatus)
		{
			s_status = newStatus;
			var form = s_frmSplash;
			if (form != null && form.IsHandleCreated && !form.IsDisposed)
			{
				form.BeginInvoke((Action)(() => form.m_lblStatus.Text = newStatus));
			}
		}

		public static void CloseForm()
		{
			var form = s_frmSplash;
			s_frmSplash = null;
			if (form != null && form.IsHandleCreated && !form.IsDisposed)
			{
				form.m_isClosedFromCode = true;
				form.BeginInvoke((Action)form.Close);
			}
			s_closedSplash = true;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			s_closedSplash = true;
			if (ReferenceEquals(s_frmSplash, this))
			{
				s_frmSplash = null;
			}
			if (!m_isClosedFromCode && StopLoading != null)
			{
				StopLoading(null);
			}
		}
	}
}
