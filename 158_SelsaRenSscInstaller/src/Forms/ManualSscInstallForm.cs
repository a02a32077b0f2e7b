using System.Windows.Forms;
using SelsaRen.Ssc.Installer.Properties;

namespace SelsaRen.Ssc.Installer.Forms
{
	/// <summary>
	/// Tells how to install the server-side components by hand on a machine outside the domain;
	/// OK lets the caller put the installer in a folder for copying and open it.
	/// </summary>
	public class ManualSscInstallForm : Form
	{
		public ManualSscInstallForm(string serverAddress)
		{
			Text = string.Format(GuiStrings.ToInstallSsc, serverAddress);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new System.Drawing.Size(460, 150);

			var instructions = new Label
			{
				Left = 12, Top = 12, Width = 436, Height = 90,
				Text = GuiStrings.ManualInstallInstructions + "\n" + GuiStrings.ClickOkToOpenInstaller + string.Format(GuiStrings.CopyToServerAndRun, serverAddress)
			};
			var ok = new Button { Text = "OK", Left = 292, Top = 112, Width = 75, DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", Left = 373, Top = 112, Width = 75, DialogResult = DialogResult.Cancel };

			Controls.AddRange(new Control[] { instructions, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
