using SelsaRen.Comply.Reports.Common;
using Microsoft.Reporting.WinForms;

namespace SelsaRen.Comply.Reports
{
	/// <summary>
	/// A report model supplies a rendered WinForms report, a row total that can feed
	/// Pager.TotalRows, and a way to close its database connection.
	/// </summary>
	public interface IReportModelBase
	{
		#region Methods
		/// <summary>
		/// Gets the Winforms related report
		/// </summary>
		/// <returns>WinForms Local report</returns>
		LocalReport GetWinFormsLocalReport();

		/// <summary>
		/// Gets the total rows
		/// </summary>
		/// <returns>Total rows</returns>
		long GetTotalRows();

        /// <summary>
        /// Closes the connection to the database.
        /// </summary>
        void CloseSqlConnection();

		#endregion
	}
}
