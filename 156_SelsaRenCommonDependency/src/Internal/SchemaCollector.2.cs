/*
 * Records, for each object name, the schemas in which parsed objects of that name were seen and
 * the item-type flags seen in each schema, so a later lookup by name and type yields the candidate
 * schemas. AddSchema keys a Hashtable by a DataItem built from the name, upper-cased when the
 * IdComparer is case-insensitive, and merges each schema's flags into the one stored DataItem for
 * that name. GetSchemas builds a probe DataItem the same way, collects the schemas whose flags
 * overlap the requested type, sorts them with the IdComparer and drops adjacent equal strings.
 */
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Dependency.Helpers;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Class that collects the uniqie schema names
    /// </summary>
    internal class SchemaCollector
    {
        /// <summary>
        /// The collection of data items
        /// </summary>
        private readonly Hashtable hashTable;

        /// <summary>
        /// Specifies whether to parse case sensitive or not
        /// </summary>
        private readonly bool caseInsensitive;

        /// <summary>
        /// Name comparer
        /// </summary>
        private readonly IdComparer currentComparer;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="idComparer"></param>
        internal SchemaCollector(IdComparer idComparer)
        {
            // Captured once so that every DataItem, stored key or probe, normalizes names the same
            // way; if they disagreed, lookups would miss.
            caseInsensitive = idComparer.CaseInsensitive;
            currentComparer = idComparer;
            // The custom comparer lets a freshly built probe DataItem find the stored one by name,
            // since DataItem does not override object.Equals and default Hashtable equality would
            // compare references.
            hashTable = new Hashtable(new DataItemComparer());
        }

        /// <summary>
        /// Adds current schema 
        /// </summary>
        /// <param name="obj">Parsed object where the schema should be obtained</param>
        internal void AddSchema(ParsedObject obj)
        {
            DataItem newItem = new DataItem(obj.ObjectName, caseInsensitive);
            // The probe becomes the stored entry itself when no item with the same normalized name
            // exists yet.
            DataItem item = (DataItem)hashTable[newItem];
            if (item == null)
            {
                newItem.AddSchema(obj.ObjectType, obj.InternalSchemaName);
                // Key and value are the same instance, so a later lookup returns this DataItem and
                // AddSchema on it updates the table in place.
                hashTable.Add(newItem, newItem);
            }
            else
            {
                item.AddSchema(obj.ObjectType, obj.InternalSchemaName);
            }
        }

        /// <summary>
        /// Gets the collection of the schema names
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        internal List<string> GetSchemas(string objName, ItemClass objectType)
        {
            DataItem newItem = new DataItem(objName, caseInsensitive);
            List<string> result = new List<string>();
            // An unknown name leaves result empty, and an empty list is returned.
            DataItem item = (DataItem)hashTable[newItem];
            if (item != null)
            {
                item.GetSchemas(objectType, ref result);
            }

            // Sorting brings equal strings next to each other so one pass removes duplicates: [b,
            // a, b] sorts to [a, b, b], i moves to 1, index 1 is removed and [a, b] is returned.
            // Only exact ordinal matches are removed, even where the IdComparer treats differing
            // case as equal.
            result.Sort(currentComparer);
            int i = 0;
            while (i < result.Count - 1)
            {
                if (result[i] == result[i + 1])
                {
                    result.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the collection of the schema names
        /// </summary>
        /// <param name="dep"></param>
        /// <returns></returns>
        internal List<string> GetSchemas(Dependency dep)
        {
            ItemClass itemType = dep.ObjectType;
            // A zero ObjectType is treated as unset, and an item class is derived from the
            // dependency's DependencyType instead.
            if (itemType == 0)
            {
                itemType = TypeConvertHelper.DependencyType2ItemClass(dep.DependencyType);
            }
            return GetSchemas(dep.ObjectName, itemType);
        }

        /// <summary>
        /// Clears the collection
        /// </summary>
        internal void Clear()
        {
            hashTable.Clear();
        }

        /// <summary>
        /// Stores schema name with object type
        /// </summary>
        private class TypeSchemaPair
        {
            /// <summary>
            /// The hash comes from the schema name only, so pairs for one schema with different
            /// types share a hash and are told apart by Equals.
            /// </summary>
            private readonly int hashCode;
            private readonly string schemaName;
            private readonly ItemClass type;

            public TypeSchemaPair(string schemaName, ItemClass type)
            {
                this.hashCode = schemaName.GetHashCode();
                this.schemaName = schemaName;
                this.type = type;
            }

            public ItemClass Type
            {
                get { return type; }
            }

            public string SchemaName
            {
                get { return schemaName; }
            }

            public override int GetHashCode()
            {
                return hashCode;
            }
            public override bool Equals(object obj)
            {
                var other = (TypeSchemaPair)obj;
                // The cached hash is compared first as a cheap filter before the type and string
                // comparisons.
                return hashCode == other.hashCode && Type == other.Type && SchemaName == other.SchemaName;
            }
        }

        /// <summary>
        /// Stores object data
        /// </summary>
        private class DataItem
        {
            private readonly int hashCode;
            private readonly string objectName;
            private readonly Dictionary<string, ItemClass> schemas;

            public DataItem(string objectName, bool caseInsensitive)
            {
                if (caseInsensitive)
                {
                    this.objectName = objectName.ToUpperInvariant();
                    // Schema keys follow the same case rule as the name, so 'dbo' and 'DBO' fall
                    // into one entry, which keeps the spelling added first.
                    this.schemas = new Dictionary<string, ItemClass>(System.StringComparer.OrdinalIgnoreCase);
                }
                else
                {
                    this.objectName = objectName;
                    schemas = new Dictionary<string, ItemClass>(System.StringComparer.Ordinal);
                }
                hashCode = this.objectName.GetHashCode();
            }

            /// <summary>
            /// Adds new schema name
            /// </summary>
            /// <param name="type"></param>
            /// <param name="schema"></param>
            public void AddSchema(ItemClass type, string schema)
            {
                if (!schemas.ContainsKey(schema))
                {
                    schemas.Add(schema, type);
                }
                else
                {
                    // A schema seen again ORs in the new type, so one entry accumulates every type
                    // the name had in that schema.
                    schemas[schema] |= type;
                }
            }

            /// <summary>
            /// Gets schema collection
            /// </summary>
            /// <param name="types"></param>
            /// <param name="result"></param>
            public void GetSchemas(ItemClass types, ref List<string> result)
            {
                foreach (KeyValuePair<string, ItemClass> kvp in schemas)
                {
                    // A single shared flag is enough, so a request with no bits set matches
                    // nothing.
                    if ((kvp.Value & types) > ItemClass.None)
                    {
                        result.Add(kvp.Key);
                    }
                }
            }

            public override int GetHashCode()
            {
                return hashCode;
            }
            public bool Equals(DataItem obj)
            {
                // Reached through DataItemComparer rather than object.Equals, which for DataItem
                // still compares references.
                return (hashCode == obj.hashCode) && objectName == obj.objectName;
            }
        }

        /// <summary>
        /// Comparer class
        /// </summary>
        private class DataItemComparer : IEqualityComparer
        {
            /// <summary>
            /// Compare two objects
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public new bool Equals(object x, object y)
            {
                return ((DataItem)x).Equals((DataItem)y);
            }

            /// <summary>
            /// Gets the HashCode
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public int GetHashCode(object obj)
            {
                if (obj == null)
                {
                    // Hashtable needs a hash for every key, so a null key is rejected here with an
                    // explicit exception.
                    throw new System.ArgumentNullException("obj");
                }
                return obj.GetHashCode();
            }
        }
    }
}
