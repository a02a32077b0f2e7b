/*
 * Contract for controls that expose their DevExpress GridView to callers.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Defrag.UI.Controls
{
	public interface IGridControl
	{
		GridView GridView { get;}
	}
}
