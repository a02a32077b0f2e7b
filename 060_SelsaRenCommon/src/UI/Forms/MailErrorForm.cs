using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.UI.Forms
{
	/// <summary> Shown when a report could not be mailed: the error and the report, to copy and send by hand. </summary>
	internal class MailErrorForm : XtraForm
	{
		public MailErrorForm(string error, string report)
		{
			Text = "Mail could not be sent";
			ClientSize = new Size(500, 320);
			StartPosition = FormStartPosition.CenterParent;

			var txtReport = new MemoEdit { Dock = DockStyle.Fill, ReadOnly = true, Text = report };
			var lblError = new Label { Dock = DockStyle.Top, Height = 40, Text = error };
			var btnClose = new Button { Dock = DockStyle.Bottom, Text = "Close", DialogResult = DialogResult.OK };

			Controls.Add(txtReport);
			Controls.Add(lblError);
			Controls.Add(btnClose);
			AcceptButton = btnClose;
		}
	}
}
