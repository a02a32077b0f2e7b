using System.Threading.Tasks;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// The export type is passed to both loading and saving, so one view can serve every export
	/// format. Saving takes no data context or cancellation token.
	/// </summary>
	public interface ISupportsExportViewModel<in TViewModel>
	{
		/// <summary>
		/// Loads data to view from given view model
		/// </summary>
		/// <param name="viewModel"></param>
		/// <param name="type"></param>
		void SetViewModel(TViewModel viewModel, ExportSettingsType type);

		/// <summary>
		/// Loads default values to view
		/// </summary>
		void SetDefaults();

		/// <summary>
		/// Saves data from view to database
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		Task CommitChangesAsync(ExportSettingsType type);
	}
}
