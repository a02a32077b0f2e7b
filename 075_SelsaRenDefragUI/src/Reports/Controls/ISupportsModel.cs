namespace SelsaRen.Defrag.UI.Reports.Controls
{
	/// <summary>
	/// Contract for a strongly typed control that has a data model.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface ISupportsModel<T>
	{
		/// <summary>
		/// Returns an underlying data model.
		/// </summary>
		T Model { get; set; }
	}
}
