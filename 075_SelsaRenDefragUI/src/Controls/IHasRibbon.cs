using DevExpress.XtraBars.Ribbon;

namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// A form or control that can has a ribbon. Allows main form to get a ribbon from content views.
	/// </summary>
	public interface IHasRibbon
	{
		/// <summary>
		/// The main form reads this to merge the view's ribbon into its own.
		/// </summary>
		RibbonControl  RibbonControl { get; }
	}
}
