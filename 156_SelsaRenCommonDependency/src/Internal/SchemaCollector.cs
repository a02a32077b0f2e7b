/*
 * Indexes parsed objects by name so that the schemas an object name occurs in can be listed by
 * object type. Each distinct name, upper-cased when the comparer is case-insensitive, gets one
 * DataItem stored in a Hashtable as both key and value. That item maps each schema to the OR of
 * the ItemClass flags registered under it. GetSchemas builds a probe DataItem, finds the stored
 * one through DataItemComparer and keeps schemas whose flags intersect the requested type. It then
 * sorts the result and removes adjacent duplicates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Dependency.Helpers;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Hash collection for schema. When get a parsed object, it's registered into a specific item with name and schema.
    /// 
    /// </summary>
    internal class SchemaCollector
    {
        private readonly Hashtable hashTable;
        private readonly IdComparer currentComparer;
        private readonly bool caseInsensitive;

        internal SchemaCollector(IdComparer idComparer)
        {
            currentComparer = idComparer;
            caseInsensitive = idComparer.CaseInsensitive;
            hashTable = new Hashtable(new DataItemComparer());
        }

        internal void AddSchema(ParsedObject obj)
        {
            DataItem key = new DataItem(obj.ObjectName, caseInsensitive);
            // The probe finds the stored item because DataItemComparer hashes by the normalized
            // name and compares the name text; when nothing is stored yet, the probe itself
            // becomes the stored entry.
            DataItem prevValue = (DataItem)hashTable[key];

            if (prevValue == null) {
                key.AddSchema(obj.ObjectType, obj.InternalSchemaName);
                hashTable.Add(key, key);
            }
            else {
                prevValue.AddSchema(obj.ObjectType, obj.InternalSchemaName);
            }
        }

        internal void Clear()
        {
            hashTable.Clear();
        }

        internal List<string> GetSchemas(string objName, ItemClass objectType)
        {
            var key = new DataItem(objName, caseInsensitive);
            var result = new List<string>();
            var value = (DataItem)hashTable[key];

            if (value != null)
            {
                value.GetSchemas(objectType, ref result);
            }

            //
            // remove schema duplications from result
            //
            result.Sort(currentComparer);
            // Sorting first puts equal strings next to each other, so one pass with ordinal ==
            // removes repeats, e.g. a sorted [dbo, dbo, sales] becomes [dbo, sales].
            int i = 0;
            while (i < result.Count - 1)
            {
                if (result[i] == result[i + 1])
                {
                    result.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            return result;
        }

        internal List<string> GetSchemas(Dependency dep)
        {
            ItemClass objectType = dep.ObjectType;
            // With ObjectType 0 the mask test in DataItem.GetSchemas would match nothing, so a
            // type derived from the dependency type is used instead.
            if (objectType == 0) {
                objectType = TypeConvertHelper.DependencyType2ItemClass(dep.DependencyType);
            }
            return GetSchemas(dep.ObjectName, objectType);
        }

        private sealed class DataItem
        {
            private readonly int hashCode;
            private readonly string objectName;
            private readonly Dictionary<string, ItemClass> schemas;

            public DataItem(string objectName, bool caseInsensitive)
            {
                if (caseInsensitive)
                {  
                    this.objectName = objectName.ToUpperInvariant();
                    // Schema keys ignore case here, so 'dbo' and 'DBO' share one entry and their
                    // flags are merged; the name is also upper-cased, so the hash and text
                    // comparisons ignore case.
                    schemas = new Dictionary<string, ItemClass>(StringComparer.OrdinalIgnoreCase);
                }
                else
                {
                    this.objectName = objectName;
                    schemas = new Dictionary<string, ItemClass>(StringComparer.Ordinal);
                }

                hashCode = this.objectName.GetHashCode();
            }

            public void AddSchema(ItemClass type, string schema)
            {
                if (!schemas.ContainsKey(schema))
                {
                    schemas.Add(schema, type);
                }
                else
                {
                    // A schema seen again keeps its first spelling and accumulates flags, e.g.
                    // registering flag A and then flag B under one schema stores A|B.
                    schemas[schema] |= type;
                }
            }

            public bool Equals(DataItem obj)
            {
                return hashCode == obj.hashCode && objectName == obj.objectName;
            }

            public override int GetHashCode()
            {
                return hashCode;
            }

            public void GetSchemas(ItemClass types, ref List<string> result)
            {
                foreach (var pair in schemas)
                {
                    // A schema qualifies when any of its accumulated flag bits is in the requested
                    // mask.
                    if ((pair.Value & types) > 0)
                    {
                        result.Add(pair.Key);
                    }
                }
            }
        }

        private class DataItemComparer : IEqualityComparer
        {
            #region IEqualityComparer Members

            public bool Equals(object x, object y)
            {
                return ((DataItem)x).Equals((DataItem)y);
            }

            public int GetHashCode(object obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }

                return obj.GetHashCode();
            }

            #endregion
        }

        /// <summary>
        /// We are not using Dictionary. Because it's not yet smart enough to check hash code first.
        /// </summary>
        private class TypeSchemaPair
        {
            private readonly int hashCode;
            private readonly string schemaName;
            private readonly ItemClass type;

            public TypeSchemaPair(string schemaName, ItemClass type)
            {
                hashCode = schemaName.GetHashCode();
                this.schemaName = schemaName;
                this.type = type;
            }

            public string SchemaName
            {
                get { return schemaName; }
            }

            public ItemClass Type
            {
                get { return type; }
            }

            /// <summary>
            /// Equal only when hash, type and schema name all match; the argument is cast straight
            /// to TypeSchemaPair without a type check.
            /// </summary>
            public override bool Equals(object obj)
            {
                var pair2 = (TypeSchemaPair)obj;
                return hashCode == pair2.hashCode && Type == pair2.Type && SchemaName == pair2.SchemaName;
            }

            public override int GetHashCode()
            {
                return hashCode;
            }
        }
    }
}
