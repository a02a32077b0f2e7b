namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Selector with primitive value of a selected item
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface ISelector<out T>
	{
		/// <summary>
		/// Covariant, so a selector of a derived type can be used as a selector of its base.
		/// </summary>
		T Selected { get; }
	}
}
