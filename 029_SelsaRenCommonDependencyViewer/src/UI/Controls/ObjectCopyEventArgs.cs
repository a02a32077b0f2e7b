using System;
using System.Windows.Forms;

using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{

	/// <summary>
	/// The <see cref="SelsaRen.DependencyViewer.ObjectCopyEventArgs">ObjectCopyEventArgs</see> indicates that a <see cref="Shared.SchemaItem">SchemaItem</see> is being dragged and include the <see cref="System.Windows.Forms.DataObject">DataObject</see> as well to return a modified <see cref="System.Windows.Forms.DataObject">DataObject</see>.
	/// </summary>
	public class ObjectCopyEventArgs : EventArgs
	{
		/// <summary>
		/// Both fields are set only in the constructor; there is no setter, so handlers change the
		/// drag data by editing the DataObject in place.
		/// </summary>
		private SchemaItem _item;
		private DataObject _obj;
	
		/// <summary>
		/// Constructor for the <see cref="SelsaRen.DependencyViewer.ObjectCopyEventArgs">ObjectCopyEventArgs</see> class
		/// </summary>
		/// <param name="item">A <see cref="Shared.SchemaItem">SchemaItem</see> that is about to be dragged</param>
		/// <param name="copyObj">The <see cref="System.Windows.Forms.DataObject">DataObject</see> for the SchemaItem</param>
		public ObjectCopyEventArgs(SchemaItem item, DataObject copyObj)
		{
			_obj = copyObj;
			_item = item;
		}
	
		/// <summary>
		/// Gets the <see cref="Shared.SchemaItem">SchemaItem</see> being dragged.
		/// </summary>
		public SchemaItem SchemaItem
		{
			get
			{
				return _item;
			}
		}
		
		/// <summary>
		/// Gets the <see cref="System.Windows.Forms.DataObject">DataObject</see> of the <see cref="Shared.SchemaItem">SchemaItem</see> being dragged.
		/// </summary>
		public DataObject CopyDataObject
		{
			get
			{
				// Returns the same DataObject instance that was passed in, so changes a handler
				// makes to it reach the drag.
				return _obj;
			}
		}
	}
}
