// Stand-in for the WebForms ReportViewer control: a web control that holds the local report (rendered by the shared LocalReport stand-in).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
	public class ReportViewer : WebControl
	{
		public ReportViewer()
		{
			LocalReport = new LocalReport();
		}

		public LocalReport LocalReport { get; private set; }

		public void Reset()
		{
			LocalReport = new LocalReport();
		}
	}
}
