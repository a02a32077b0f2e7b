/*
 * Contract for controls that reload their data asynchronously for a given ScanDensity. They also
 * expose a ProgressChanged event that uses the standard ComponentModel handler.
 */
using System.Data.SqlClient;
using System.Threading.Tasks;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.Shared.Data;
using System.ComponentModel;
using ProgressChangedEventHandler = System.ComponentModel.ProgressChangedEventHandler;

namespace SelsaRen.Defrag.UI.Controls
{
	public interface IRefreshableControl
	{
		/// <summary>
		/// Refreshes data in the control.
		/// </summary>
		/// <param name="scanDensity"></param>
		Task RefreshAsync(ScanDensity scanDensity);

		event ProgressChangedEventHandler ProgressChanged;
	}
}
