using System;
using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{
	public delegate void BeforeObjectCopyDelegate(object sender, ObjectCopyEventArgs e);

	public delegate void ItemDisplayingDelegate(object sender, ItemDisplayingEventArgs e);

	public delegate void ItemSetTooltipDelegate(object sender, ItemSetValueEventArgs e);

	public delegate void ItemSetLabelDelegate(object sender, ItemSetValueEventArgs e);

	public delegate void LineSetTooltipDelegate(object sender, RelationSetValueEventArgs e);

	public delegate void LineMouseUpDelegate(object sender, LineMouseEventArgs e);

	public delegate void ItemMouseUpDelegate(object sender, ItemMouseEventArgs e);

	public delegate void LineDoubleClickedDelegate(object sender, LineSelectedEventArgs e);

	public delegate void ItemDoubleClickedDelegate(object sender, ItemSelectedEventArgs e);

	public delegate void ItemSelectedDelegate(object sender, ItemSelectedEventArgs e);

	public delegate void LineSelectedDelegate(object sender, LineSelectedEventArgs e);

	public class ItemSelectedEventArgs : EventArgs
	{
		private SchemaItem _item;

		internal ItemSelectedEventArgs(SchemaItem item)
		{
			_item = item;
		}

		public SchemaItem SchemaItem
		{
			get { return _item; }
		}
	}

	/// <summary>
	/// The item whose tooltip or label is about to be set, and the value a handler may change.
	/// </summary>
	public class ItemSetValueEventArgs : EventArgs
	{
		private SchemaItem _item;
		private object _value;

		internal ItemSetValueEventArgs(SchemaItem item)
		{
			_item = item;
		}

		public SchemaItem Item
		{
			get { return _item; }
		}

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
