using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Contravariant, so a view that accepts a base view model can also take derived ones. Changes
	/// are saved through the given data context and can be cancelled with the token.
	/// </summary>
	public interface ISupportsViewModel<in TViewModel>
	{
		/// <summary>
		/// Loads data to view from given view model
		/// </summary>
		/// <param name="viewModel"></param>
		void SetViewModel(TViewModel viewModel);

		/// <summary>
		/// Loads default values to view
		/// </summary>
		void SetDefaults();

		/// <summary>
		/// Saves data from view to database
		/// </summary>
		/// <param name="db"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		Task CommitChangesAsync(IDataContext db, CancellationToken cancellationToken);
	}
}
