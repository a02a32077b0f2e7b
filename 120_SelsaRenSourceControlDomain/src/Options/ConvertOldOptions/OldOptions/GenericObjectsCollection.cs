/*
 * Keys each item by its hash code as a decimal string; adding two items with equal hash codes
 * throws, as KeyedCollection rejects duplicate keys.
 */
using System.Collections.ObjectModel;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    public class GenericObjectsCollection : KeyedCollection<string, ObjectItem<GenericClass>>
    {
        protected override string GetKeyForItem(ObjectItem<GenericClass> item)
        {
            return $"{item.GetHashCode()}";
        }
    }
}
