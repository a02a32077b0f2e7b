/*
 * Holds object type entries, each with an image and a checked flag for filtering. The entries sit
 * in a collection keyed by type name that can hand out a sorted copy or sort itself by name.
 */
using System;
using System.Drawing;
using System.Collections.ObjectModel;

namespace SelsaRen.Search.Types
{
    public class ObjectTypeFilterItem:IComparable<ObjectTypeFilterItem>
    {
        bool isChecked = false;
        readonly string objectType;
        readonly Image image;

        public ObjectTypeFilterItem(string n, Image i)
        {
            objectType = n;
            image = i;
        }

        public string ObjectType 
        {
            get { return objectType; }
        }

        public Image Image 
        {
            get { return image; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public int CompareTo(ObjectTypeFilterItem filterItem)
        {
            // Orders by type name using the current culture and ignoring case, so "table" and
            // "Table" compare equal.
            return string.Compare(ObjectType, filterItem.ObjectType, StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString() { return objectType; }
    }

    /// <summary>
    /// Keys use the default case-sensitive string comparer, so names that differ only in case can
    /// both be added. An exact duplicate throws ArgumentException.
    /// </summary>
    public class ObjectTypeFilterItemCollection : KeyedCollection<string, ObjectTypeFilterItem>
    {
        protected override string GetKeyForItem(ObjectTypeFilterItem item)
        {
            return item.ObjectType;
        }

        public ObjectTypeFilterItem[] ToArray()
        {
            ObjectTypeFilterItem[] clone = new ObjectTypeFilterItem[Count];
            CopyTo(clone, 0);
            // Sorting the copy leaves the collection's own order untouched.
            Array.Sort(clone);
            return clone;
        }

        public void Sort()
        {
            // Sorts the backing list in place. Key lookup is unaffected by the new order.
            if (Items is System.Collections.Generic.List<ObjectTypeFilterItem> asList) asList.Sort();
        }
    }
}
