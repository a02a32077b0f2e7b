using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
	/// <summary>
	/// Collection of all Items for <see cref="ImageComboBox"/>
	/// </summary>
	[Obsolete]
	public sealed class ImageComboBoxItemCollection: System.Collections.IList
	{
		private readonly ImageComboBox owner;

		public ImageComboBoxItemCollection( ImageComboBox owner)
		{
			this.owner = owner;
		}

		#region ICollection Members

		/// <summary>
		/// There is no bounds check. An array that is too small throws from SetValue after part of
		/// the items have been copied.
		/// </summary>
		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			System.Collections.IEnumerator enm =  GetEnumerator();
			while(enm.MoveNext())
				array.SetValue(enm.Current, index++);
		}
		bool System.Collections.ICollection.IsSynchronized{ get{ return false; } }
		/// <summary>
		/// The collection itself serves as the lock object.
		/// </summary>
		object System.Collections.ICollection.SyncRoot{ get{ return this; } }

		#endregion

		#region Explicit IList Support because of Framework 1.1

		object System.Collections.IList.this[int index]
		{
			get { return this[index]; }
			// A value that is not an ImageComboBoxItem throws InvalidCastException.
			set { this[index] = (ImageComboBoxItem)value; }
		}
		/// <summary>
		/// Through IList, Contains throws, while the public Contains matches by text. The result
		/// depends on how the call is made.
		/// </summary>
		bool System.Collections.IList.Contains(object item)
		{
			throw new NotSupportedException();
		}
		int System.Collections.IList.Add(object item)
		{
			ImageComboBoxItem newitem = (ImageComboBoxItem)item;
			return Add(newitem);
		}
		bool System.Collections.IList.IsFixedSize { get{ return false; } }
		int System.Collections.IList.IndexOf(object item)
		{
			throw new NotSupportedException();
		}
		void System.Collections.IList.Insert(int index, object item)
		{
			ImageComboBoxItem newitem = (ImageComboBoxItem)item;
			Insert(index, newitem);
		}
		void System.Collections.IList.Remove(object item)
		{
			throw new NotSupportedException();
		}
		void System.Collections.IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		#endregion

		/// <summary>
		/// Gets or Sets a ComboBox Item at the specified index in the List
		/// </summary>
		[Browsable(false)]
		public ImageComboBoxItem this[int index] {
			// Items are stored by the owner combo box; this collection holds none of its own.
			get{ return owner.ComboBoxGetElement(index); }
			set{ owner.ComboBoxSetElement(index, value); }
		}
		
		/// <summary>
		/// The number of Items in the Collection
		/// </summary>
		public int Count{ get{ return owner.ComboBoxGetItemCount(); } }
		/// <summary>
		/// Always false
		/// </summary>
		public bool IsReadOnly{ get{ return false; } }
		/// <summary>
		/// enumerator
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator() {
			return owner.ComboBoxGetEnumerator();
		}

		/// <summary>
		/// Get item by it's Text
		/// </summary>
		/// <param name="text">The Text to search for</param>
		/// <returns>Listitem with the specified Text</returns>
		public ImageComboBoxItem this[string text]{
			// Returns the first item whose Text equals the argument exactly. Returns null when
			// there is no match or the text is null.
			get{
				ImageComboBoxItem item = null;
				if(null != text)
					foreach(ImageComboBoxItem el in owner.Items)
						if(text == el.Text)
						{
							item = el;
							break;
						}
				return item;
			}
		}
		/// <summary>
		/// Returns true if the any item in the list has the same Text as the specified string.
		/// </summary>
		public bool Contains(object item)
		{
			bool result = false;
			// Only string arguments can match. Passing an ImageComboBoxItem always returns false.
			// Matching is exact and case-sensitive.
			if(item is string)
				foreach(ImageComboBoxItem el in owner.Items)
					if(item as string == el.Text)
					{
						result = true;
						break;
					}
			return result;
		}
		/// <summary>
		/// NotSupportedException
		/// </summary>		
		public int IndexOf(object item)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// NotSupportedException
		/// </summary>		
		public void Remove(ImageComboBoxItem item)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Insert new Item at the specified index
		/// </summary>
		/// <param name="index">position of the inserted item</param>
		/// <param name="item">the newly inserted item</param>
		public void Insert(int index, ImageComboBoxItem item)
		{
			owner.ComboBoxInsertItem(index, item);
		}
		/// <summary>
		/// Add new Item
		/// </summary>
		/// <param name="item">item</param>
		/// <returns>index of added element</returns>
		public int Add(ImageComboBoxItem item)
		{
			// Appends at the current end and returns the index the owner reports.
			return owner.ComboBoxInsertItem(Count, item);
		}
		/// <summary>
		/// Add an array of Items
		/// </summary>
		/// <param name="items">List of Items to add</param>
		public void AddRange(ImageComboBoxItem[] items)
		{
			 // Count is read again for each item, so items keep their array order. A null array
			 // throws.
			 foreach(ImageComboBoxItem item in items)
				 owner.ComboBoxInsertItem(Count, item);
		}
		/// <summary>
		/// Empty the Items collection
		/// </summary>
		public void Clear()
		{
			owner.ComboBoxClear();
		}
		/// <summary>
		/// remove a specified Item
		/// </summary>
		/// <param name="index">item to remove</param>
		public void RemoveAt(int index)
		{
			owner.ComboBoxRemoveItemAt(index);
		}
	}
}
