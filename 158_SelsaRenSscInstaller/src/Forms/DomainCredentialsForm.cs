using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Ssc.Installer.Properties;

namespace SelsaRen.Ssc.Installer.Forms
{
	/// <summary>
	/// Asks for the domain account that installs the server-side components on a remote machine;
	/// OK is taken only once the account reaches that machine.
	/// </summary>
	public class DomainCredentialsForm : Form
	{
		private readonly string m_serverAddress;
		private readonly TextBox m_username;
		private readonly TextBox m_password;

		public ExecData ExecData { get; private set; }

		public DomainCredentialsForm(string serverAddress)
		{
			m_serverAddress = serverAddress;

			Text = GuiStrings.SscReqs;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new System.Drawing.Size(420, 190);

			var info = new Label { Left = 12, Top = 12, Width = 396, Height = 60, Text = string.Format(GuiStrings.ToInstallSsc, serverAddress) };
			var userLabel = new Label { Left = 12, Top = 80, Width = 100, Text = "User (DOMAIN\\user):" };
			m_username = new TextBox { Left = 120, Top = 78, Width = 288 };
			var passwordLabel = new Label { Left = 12, Top = 110, Width = 100, Text = "Password:" };
			m_password = new TextBox { Left = 120, Top = 108, Width = 288, UseSystemPasswordChar = true };
			var ok = new Button { Text = "OK", Left = 252, Top = 150, Width = 75 };
			var cancel = new Button { Text = "Cancel", Left = 333, Top = 150, Width = 75, DialogResult = DialogResult.Cancel };
			ok.Click += OnOkClick;

			Controls.AddRange(new Control[] { info, userLabel, m_username, passwordLabel, m_password, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public DialogResult ShowForm(IWin32Window parent)
		{
			return ShowDialog(parent);
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			var execData = new ExecData(m_username.Text, m_password.Text, m_serverAddress);
			if (!HostInstaller.TestRemoteCredentials(execData))
			{
				MetroMessage.Warning(this, GuiStrings.IncorrectCredentials);
				return;
			}

			ExecData = execData;
			DialogResult = DialogResult.OK;
		}
	}
}
