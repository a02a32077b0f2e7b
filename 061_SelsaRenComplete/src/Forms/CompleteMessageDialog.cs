using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Complete.Forms
{
	/// <summary>
	/// The execution-alert question (AddinIntegrator): an image, the message, and two buttons
	/// whose captions are set beforehand; the dialog grows by the height the caller adds for each further alert.
	/// </summary>
	public class CompleteMessageDialog : XtraForm
	{
		public static string OkButtonCaption { get; set; } = "OK";
		public static string CancelButtonCaption { get; set; } = "Cancel";

		private CompleteMessageDialog(string text, Image image, MessageBoxButtons buttons, int heightIncrease)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(460, 150 + heightIncrease);

			var picture = new PictureBox { Image = image, Left = 10, Top = 10, Width = 48, Height = 48, SizeMode = PictureBoxSizeMode.Zoom };
			var message = new Label { Text = text, Left = 68, Top = 10, Width = 382, Height = 95 + heightIncrease };
			bool yesNo = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel;
			var ok = new Button { Text = OkButtonCaption, DialogResult = yesNo ? DialogResult.Yes : DialogResult.OK, Left = 294, Top = 115 + heightIncrease, Width = 75 };
			var cancel = new Button { Text = CancelButtonCaption, DialogResult = yesNo ? DialogResult.No : DialogResult.Cancel, Left = 375, Top = 115 + heightIncrease, Width = 75 };
			Controls.AddRange(new Control[] { picture, message, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public static DialogResult ShowMessage(IWin32Window owner, string text, Image image, MessageBoxButtons buttons, int heightIncrease)
		{
			using (var dialog = new CompleteMessageDialog(text, image, buttons, heightIncrease))
			{
				return dialog.ShowDialog(owner);
			}
		}
	}
}
