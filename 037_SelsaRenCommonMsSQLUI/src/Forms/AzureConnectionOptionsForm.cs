using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.MsSQL.UI.Controls;

namespace SelsaRen.Common.MsSQL.UI.Forms {
	/// <summary>
	/// Asks for the application ID and redirect URL of interactive Azure sign-in.
	/// </summary>
	public class AzureConnectionOptionsForm : XtraForm {

		private readonly AzureConnectionOptions azureOptions = new AzureConnectionOptions();

		public AzureConnectionOptionsForm() {
			var btnOk = new SimpleButton { Text = "OK" };
			var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
			btnOk.Click += OkButton_Click;

			azureOptions.Dock = DockStyle.Fill;
			Controls.Add(azureOptions);
			Controls.Add(buttons);

			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(420, 200);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Azure Active Directory options";
		}

		public string ClientId {
			get => azureOptions.ClientId;
			set => azureOptions.ClientId = value;
		}

		public string RedirectUrl {
			get => azureOptions.RedirectUrl;
			set => azureOptions.RedirectUrl = value;
		}

		private void OkButton_Click(object sender, EventArgs e) {
			if (!azureOptions.ValidateValues()) {
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
