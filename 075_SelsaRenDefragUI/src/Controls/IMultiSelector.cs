namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Selector of multiple items
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IMultiSelector<out T>
	{
		/// <summary>
		/// Returns an array, so callers can check its length for the empty selection case.
		/// </summary>
		T[] Selected { get; }
	}
}
