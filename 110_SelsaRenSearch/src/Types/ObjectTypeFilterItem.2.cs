/*
 * Pairs an object type name with an image, adds a changeable checked flag, and sorts by name under
 * the current culture, ignoring case.
 */
using System;
using System.Drawing;

namespace SelsaRen.Search.Types
{
    public class ObjectTypeFilterItem : IComparable<ObjectTypeFilterItem>
    {
        /// <summary>
        /// Starts false and is the only field that can change after construction.
        /// </summary>
        bool isChecked;

        readonly string objectType;
        readonly Image image;

        public ObjectTypeFilterItem(String n, Image i)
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
            // Compares names only, so "Apple" sorts before "banana", and items that differ only in
            // image or checked state compare as equal.
            return String.Compare(ObjectType, filterItem.ObjectType, StringComparison.CurrentCultureIgnoreCase);
        }

    }
}
