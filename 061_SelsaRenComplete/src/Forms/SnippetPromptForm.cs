using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Complete.Forms
{
	/// <summary>
	/// Asks for the value of a snippet variable: the prompt, a box holding the default value, OK and Cancel.
	/// </summary>
	public class SnippetPromptForm : XtraForm
	{
		private readonly TextBox m_valueBox;

		public SnippetPromptForm(string promptText, string defaultValue, string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(360, 110);

			var prompt = new Label { Text = promptText, Left = 10, Top = 10, Width = 340, Height = 20 };
			m_valueBox = new TextBox { Text = defaultValue, Left = 10, Top = 35, Width = 340 };
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 194, Top = 72, Width = 75 };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 275, Top = 72, Width = 75 };
			Controls.AddRange(new Control[] { prompt, m_valueBox, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// The value typed for the variable
		/// </summary>
		public string Value
		{
			get { return m_valueBox.Text; }
		}
	}
}
