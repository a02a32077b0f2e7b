/*
 * Keeps parsed objects in insertion order together with a SchemaCollector that indexes their
 * schemas by name and type. Add updates both at once. RemoveAt only marks the index stale, since
 * SchemaCollector offers no removal. GetSchemas then rebuilds the index from the remaining objects
 * before answering.
 */
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Internal
{
    internal class TempParsedObjectList : IEnumerable<ParsedObject>
    {
        private readonly List<ParsedObject> data = new List<ParsedObject>();
        private readonly SchemaCollector schemaCollector;
        private bool needRebuild;

        internal TempParsedObjectList(IdComparer idComparer)
        {
            schemaCollector = new SchemaCollector(idComparer);
        }

        internal void Add(ParsedObject obj)
        {
            data.Add(obj);
            schemaCollector.AddSchema(obj);
        }

        internal void Clear()
        {
            data.Clear();
            schemaCollector.Clear();
        }

        internal void RemoveAt(int index)
        {
            data.RemoveAt(index);
            // Removing the object's schema right away is not possible, so the index is flagged for
            // a rebuild on the next lookup.
            needRebuild = true;
        }

        internal List<string> GetSchemas(Dependency dep)
        {
            if (needRebuild)
            {
                // Replays every remaining object into the cleared collector, so several removals
                // cost only one rebuild.
                Rebuild();
                needRebuild = false;
            }
            return schemaCollector.GetSchemas(dep);
        }

        internal int Count
        {
            get { return data.Count; }
        }

        internal ParsedObject this[int index]
        {
            get { return data[index]; }
            set { data[index] = value; }
        }

        private void Rebuild()
        {
            schemaCollector.Clear();
            foreach (var item in data)
            {
                schemaCollector.AddSchema(item);
            }
        }

        IEnumerator<ParsedObject> IEnumerable<ParsedObject>.GetEnumerator()
        {
            return data.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable < ParsedObject >) this).GetEnumerator();
        }
    }
}
