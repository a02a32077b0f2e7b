using System.Windows.Forms;
using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{

	/// <summary>
	/// The <see cref="SelsaRen.Dependency.ItemMouseEventArgs">ItemMouseEventArgs</see> class extends on the <see cref="System.Windows.Forms.MouseEventArgs">MouseEventArgs</see> class to provide item mouse events for schema items.
	/// </summary>
	public class ItemMouseEventArgs :  MouseEventArgs
	{

		/// <summary>
		/// Set only in the constructor, so the clicked item cannot change while handlers run.
		/// </summary>
		private SchemaItem _item;


		/// <summary>
		/// Internal: only this assembly raises item mouse events; the mouse values pass straight to
		/// MouseEventArgs.
		/// </summary>
		internal ItemMouseEventArgs(MouseButtons  buttons,int clicks,int x,int y, int delta,SchemaItem item) : base  (buttons,clicks,x,y,delta)
		{
			_item = item;
		}
	
		/// <summary>
		/// Gets the <see cref="Shared.SchemaItem">SchemaItem</see> that was clicked.
		/// </summary>
		public SchemaItem SchemaItem
		{
			get
			{
				return _item;
			}
		}

	}
}
