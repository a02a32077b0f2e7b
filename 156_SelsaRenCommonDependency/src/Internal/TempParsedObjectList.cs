/*
 * Keeps parsed objects in list order alongside a SchemaCollector index that answers which schemas
 * an object name appears in. Add updates both at once, while RemoveAt only marks the index stale.
 * The next GetSchemas call rebuilds the index from the remaining objects, so a run of removals
 * costs one rebuild.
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

        internal int Count
        {
            get { return data.Count; }
        }

        internal ParsedObject this[int index]
        {
            get
            {
                return data[index];
            }
            set
            {
                // Replacing an entry changes only the list and does not mark the schema index for
                // rebuild.
                data[index] = value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<ParsedObject>)this).GetEnumerator();
        }

        IEnumerator<ParsedObject> IEnumerable<ParsedObject>.GetEnumerator()
        {
            return data.GetEnumerator();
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

        internal List<string> GetSchemas(Dependency dep)
        {
            if (needRebuild)
            {
                Rebuild();
                needRebuild = false;
            }

            return schemaCollector.GetSchemas(dep);
        }

        internal void RemoveAt(int index)
        {
            data.RemoveAt(index);
            needRebuild = true;
        }

        private void Rebuild()
        {
            // Clearing first matters because AddSchema merges flags into existing entries, so
            // without it the schemas of removed objects would remain.
            schemaCollector.Clear();
            foreach (ParsedObject item in data)
            {
                schemaCollector.AddSchema(item);
            }
        }
    }
}
