/*
 * Keeps data objects in a list sorted by ascending Id, so they can be found by Id with binary
 * search. Each stored entry pairs an object with its Id, copied when the object is added. Probes
 * are entries built from an Id alone.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class ObjectsByIdList
    {
        private readonly List<ObjectItem> data = new List<ObjectItem>();

        internal void Add(DataObject dataObject)
        {
            ObjectItem objectItem = new ObjectItem(dataObject);
            // For an Id already present, the new entry goes right after the one the search hit;
            // otherwise ~index is the insertion point that keeps the order. Example: with Ids 2,
            // 5, 9, a new 6 makes BinarySearch return ~2, so it is inserted at index 2.
            int index = GetIndex(objectItem.Id);
            if (index >= 0)
                data.Insert(index + 1, objectItem);
            else
                data.Insert(~index, objectItem);
        }

        internal void AddRange(IEnumerable<DataObject> dataObjects)
        {
            foreach (DataObject dataObject in dataObjects)
                Add(dataObject);
        }

        internal DataObject GetObject(int id)
        {
            int index = GetIndex(id);
            // With duplicate Ids, the returned object is whichever entry the binary search lands
            // on.
            if (index >= 0)
                return data[index].Obj;

            return null;
        }

        private int GetIndex(int id)
        {
            return data.BinarySearch(new ObjectItem(id));
        }

        internal void Remove(DataObject dataObject)
        {
            // Removal is by Id alone: the entry found for this Id is removed whether or not it
            // holds this same object. The stored Id is the one copied at Add, so an object whose
            // Id has changed since may not be found.
            int index = GetIndex(dataObject.Id);
            if (index >= 0)
                data.RemoveAt(index);
        }

        internal void Clear()
        {
            data.Clear();
        }

        private class ObjectItem : IComparable<ObjectItem>
        {
            private readonly DataObject obj;
            private readonly int id;

            internal ObjectItem(DataObject obj)
            {
                this.obj = obj;
                id = obj.Id;
            }

            internal ObjectItem(int id)
            {
                this.id = id;
            }

            public DataObject Obj
            {
                get
                {
                    return obj;
                }
            }

            public int Id
            {
                get
                {
                    return id;
                }
            }

            public int CompareTo(ObjectItem other)
            {
                if (other == null)
                    throw new ArgumentNullException("other");

                return Id.CompareTo(other.Id);
            }
        }

    }
}
