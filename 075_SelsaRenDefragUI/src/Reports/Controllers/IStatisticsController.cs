using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Reports.Models;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
	/// <summary>
	/// Contract for a report controller that has a functionality for using an integrated reporting module.
	/// </summary>
	interface IStatisticsController
	{
		/// <summary>
		/// Initiates an asynchronous call that updates the underlying statistics data.
		/// </summary>
		/// <param name="range"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		Task RefreshDataAsync(DateTimeOffsetRange range, CancellationToken cancellationToken);

		/// <summary>
		/// Creates and returns a control that can be used to display a preview of generated statistics report.
		/// </summary>
		/// <returns></returns>
		Control CreateStatisticsControl();

		/// <summary>
		/// Initiates a direct printing of the report without any intervention from the user.
		/// </summary>
		void PrintReport();

		/// <summary>
		/// Initiates a print action with using a built-in print dialog.
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		bool? ShowReportPrintDialog(IWin32Window owner);

		/// <summary>
		/// Initiates a export of the report to a specified file format
		/// </summary>
		/// <param name="format"></param>
		/// <param name="parent"></param>
		void ExportReport(ExportFormat format, IWin32Window parent);
	}
}
