/*
 * Extends BindingList with two events. AddingItem fires once an item is in the list, and
 * RemovingItem fires while the outgoing item is still present.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Trigger.Utility {
	public class BindingListEx<T> : BindingList<T>
	{
		public event EventHandler<ObjectActionEventArgs<T>> AddingItem;

		public event EventHandler<ObjectActionEventArgs<T>> RemovingItem;

		protected virtual void OnAddingItem(T obj)
		{
			if (AddingItem != null)
				AddingItem(this, new ObjectActionEventArgs<T>(obj));
		}

		protected override void OnListChanged(ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemAdded) {
				// Only ItemAdded is forwarded, so replacing an item at an index (ItemChanged)
				// raises nothing. The item is read back from the list at NewIndex.
				OnAddingItem(this[e.NewIndex]);
			}
			base.OnListChanged(e);
		}

		protected virtual void OnRemovedOld(T obj)
		{
			if (RemovingItem != null)
				RemovingItem(this, new ObjectActionEventArgs<T>(obj));
		}
		protected override void RemoveItem(Int32 index)
		{
			// Runs before the base removal, so the index still points at the departing item and
			// handlers can inspect it.
			OnRemovedOld(this[index]);

			base.RemoveItem(index);
		}
	}


	/// <summary>
	/// Event arguments carrying the affected object
	/// </summary>
	public class ObjectActionEventArgs<T> : EventArgs
	{
		public ObjectActionEventArgs(T currentObject)
		{
			CurrentObject = currentObject;
		}


		/// <summary>
		/// Current object property
		/// </summary>
		public T CurrentObject { get; private set; }
	}
}
