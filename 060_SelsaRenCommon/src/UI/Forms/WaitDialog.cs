using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace SelsaRen.Common.UI.Forms
{
	/// <summary> The wait form PleaseWait shows: a progress panel with a caption and a description. </summary>
	public class WaitDialog : WaitForm
	{
		private readonly ProgressPanel m_progressPanel = new ProgressPanel();

		public WaitDialog()
		{
			ClientSize = new Size(260, 70);
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			m_progressPanel.Dock = DockStyle.Fill;
			Controls.Add(m_progressPanel);
		}

		public override void SetCaption(string caption)
		{
			m_progressPanel.Caption = caption;
		}

		public override void SetDescription(string description)
		{
			m_progressPanel.Description = description;
		}
	}
}
