using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Activation;
using SelsaRen.Common.UI.Properties;

namespace SelsaRen.Common.UI.Forms
{
	/// <summary> Tells that the support of an activated licence has ended, unless the user chose not to be told. </summary>
	public class RenewalNotificationForm : XtraForm
	{
		private readonly CheckBox m_chkDontShow;

		private RenewalNotificationForm(DateTime supportExpireDate)
		{
			Text = "Support renewal";
			ClientSize = new Size(380, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;

			var lblSupport = new Label { Dock = DockStyle.Top, Height = 40, Text = GuiStrings.SupportExpired + supportExpireDate.ToShortDateString() };
			m_chkDontShow = new CheckBox { Dock = DockStyle.Top, Text = "Do not show this again" };
			var btnOk = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };

			Controls.Add(m_chkDontShow);
			Controls.Add(lblSupport);
			Controls.Add(btnOk);
			AcceptButton = btnOk;
		}

		/// <summary> Shown for an activated licence whose support date has passed; the choice not to show it again is saved in the options. </summary>
		public static void ShowRenewalNotificationIfNeeded(IWin32Window owner, ActivationManager manager, IUpdaterOptions options)
		{
			if (manager == null || manager.State != ActivationState.Activated || options.DontShowRenewal)
				return;

			DateTime supportExpireDate = manager.LicenseSubscriptionExpiration;
			if (supportExpireDate >= DateTime.Now)
				return;

			using (var form = new RenewalNotificationForm(supportExpireDate))
			{
				form.ShowDialog(owner);
				if (form.m_chkDontShow.Checked)
				{
					options.DontShowRenewal = true;
					options.SaveUpdaterOptions();
				}
			}
		}
	}
}
