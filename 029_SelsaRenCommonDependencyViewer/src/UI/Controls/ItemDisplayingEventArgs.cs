using System.ComponentModel;

using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{

	/// <summary>
	/// The <see cref="SelsaRen.DependencyViewer.ItemDisplayingEventArgs">ItemDisplayingEventArgs</see> class is used to pass a particular <see cref="Shared.SchemaItem">SchemaItem</see> and another parameter being cancel so that the object can be excluded.
	/// </summary>
	public class ItemDisplayingEventArgs : CancelEventArgs
	{

		private SchemaItem _item;

		/// <summary>
		/// Cancel comes from CancelEventArgs and starts false, so an item displays unless a handler
		/// sets Cancel to true.
		/// </summary>
		internal ItemDisplayingEventArgs(SchemaItem item)
		{
			_item = item;
		}

		/// <summary>
		/// Gets the <see cref="Shared.SchemaItem">SchemaItem</see> that is about to display.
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
