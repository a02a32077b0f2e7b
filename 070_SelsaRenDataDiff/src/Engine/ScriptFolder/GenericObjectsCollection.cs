/*
 * Holds ObjectItem<GenericClass> entries keyed by the decimal text of each item's GetHashCode, so
 * two items with the same owner, name, class and path share a key and the second Add throws
 * ArgumentException. Sort orders the backing list in place, and ToArray returns a sorted copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    public class GenericObjectsCollection: KeyedCollection<string, ObjectItem<GenericClass>>
    {
        public void Sort()
        {
            if (this.Items is List<ObjectItem<GenericClass>> items)
                items.Sort();
        }

        public ObjectItem<GenericClass>[] ToArray()
        {
            ObjectItem<GenericClass>[] destination = new ObjectItem<GenericClass>[this.Count];
            this.CopyTo(destination, 0);
            System.Array.Sort(destination);
            return destination;
        }

        protected override string GetKeyForItem(ObjectItem<GenericClass> item)
        {
            return $"{item.GetHashCode()}";
        }
    }
}
