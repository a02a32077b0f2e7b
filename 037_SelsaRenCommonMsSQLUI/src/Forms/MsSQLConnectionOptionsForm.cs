using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.MsSQL.UI.Controls;

namespace SelsaRen.Common.MsSQL.UI.Forms {
	/// <summary>
	/// Edits the timeouts and encryption of a connection, and the Azure sign-in settings when asked.
	/// </summary>
	public class MsSQLConnectionOptionsForm : XtraForm {

		private readonly NumericUpDown spnConnectionTimeout = new NumericUpDown { Maximum = uint.MaxValue, Dock = DockStyle.Fill };
		private readonly NumericUpDown spnExecutionTimeout = new NumericUpDown { Maximum = uint.MaxValue, Dock = DockStyle.Fill };
		private readonly CheckEdit chkEncrypt = new CheckEdit { Text = "Encrypt connection" };
		private readonly CheckEdit chkTrustServerCertificate = new CheckEdit { Text = "Trust server certificate" };
		private readonly AzureConnectionOptions azureOptions = new AzureConnectionOptions { Dock = DockStyle.Fill };
		private readonly bool m_showAzureOptions;

		public MsSQLConnectionOptionsForm(bool showAzureOptions) {
			m_showAzureOptions = showAzureOptions;

			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
			table.Controls.Add(new LabelControl { Text = "Connection timeout (s):" }, 0, 0);
			table.Controls.Add(spnConnectionTimeout, 1, 0);
			table.Controls.Add(new LabelControl { Text = "Execution timeout (s):" }, 0, 1);
			table.Controls.Add(spnExecutionTimeout, 1, 1);
			table.Controls.Add(chkEncrypt, 0, 2);
			table.Controls.Add(chkTrustServerCertificate, 0, 3);
			table.SetColumnSpan(chkEncrypt, 2);
			table.SetColumnSpan(chkTrustServerCertificate, 2);
			if (showAzureOptions) {
				azureOptions.Height = 140;
				table.Controls.Add(azureOptions, 0, 4);
				table.SetColumnSpan(azureOptions, 2);
			}

			var btnOk = new SimpleButton { Text = "OK" };
			var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
			btnOk.Click += OkButton_Click;

			Controls.Add(table);
			Controls.Add(buttons);

			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(420, showAzureOptions ? 330 : 180);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Connection options";
		}

		public uint ConnectionTimeout {
			get => (uint)spnConnectionTimeout.Value;
			set => spnConnectionTimeout.Value = value;
		}

		public uint ExecutionTimeout {
			get => (uint)spnExecutionTimeout.Value;
			set => spnExecutionTimeout.Value = value;
		}

		public bool EncryptConnection {
			get => chkEncrypt.Checked;
			set => chkEncrypt.Checked = value;
		}

		public bool TrustServerCertificate {
			get => chkTrustServerCertificate.Checked;
			set => chkTrustServerCertificate.Checked = value;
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
			if (m_showAzureOptions && !azureOptions.ValidateValues()) {
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
