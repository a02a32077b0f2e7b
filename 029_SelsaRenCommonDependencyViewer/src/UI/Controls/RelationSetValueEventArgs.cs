using System;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{
	/// <summary>
	/// The <see cref="SelsaRen.DependencyViewer.RelationSetValueEventArgs">RelationSetValueEventArgs</see> class provides the parameters for the <see cref="RelationSetText">SetRelationText</see> event.
	/// </summary>
	public class RelationSetValueEventArgs : EventArgs
	{
		/// <summary>
		/// The relation is fixed at construction; only Value can be changed by handlers.
		/// </summary>
		private DependencyViewer.Relation _item;

		internal RelationSetValueEventArgs(DependencyViewer.Relation item)
		{
			_item = item;
		}

		/// <summary>
		/// Gets the <see cref="DependencyViewer.Relation">DependencyViewer Relation</see> item.
		/// </summary>
		public DependencyViewer.Relation Item
		{
			get
			{
				return _item;
			}
		}

		/// <summary>
		/// Stored as object, not string, so any value a handler assigns is kept as given; null is
		/// allowed.
		/// </summary>
		private object _value;
		/// <summary>
		///  Gets or sets the string value that appears in the relation tooltip.
		/// </summary>
		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
	}
}
