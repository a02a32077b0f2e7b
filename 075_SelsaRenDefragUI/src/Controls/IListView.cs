using System.Collections.Generic;

namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Represent a view that uses a list to provide its data.
	/// </summary>
	public interface IListView<T>
	{
		/// <summary>
		/// Returns the live list used as the data source, not a snapshot.
		/// </summary>
		IList<T> DataSourceList { get; }
	}
}
