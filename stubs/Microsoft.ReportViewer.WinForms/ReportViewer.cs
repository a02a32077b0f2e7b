// Stand-in for the WinForms ReportViewer control: a read-only text box that shows the local report rendered as plain text tables.
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
	public class ReportViewer : TextBox
	{
		public ReportViewer()
		{
			Multiline = true;
			ReadOnly = true;
			ScrollBars = ScrollBars.Both;
			WordWrap = false;
			LocalReport = new LocalReport();
		}

		public ProcessingMode ProcessingMode { get; set; }

		public LocalReport LocalReport { get; private set; }

		public void Reset()
		{
			LocalReport = new LocalReport();
			Text = string.Empty;
		}

		public void RefreshReport()
		{
			Text = LocalReport.RenderText();
		}
	}
}
