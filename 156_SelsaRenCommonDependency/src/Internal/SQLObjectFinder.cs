/*
 * Looks up scripted database objects by name, schema and object class. Reload copies every object
 * of an IScripting source into an array of wrapper entries, upper-casing name and schema when the
 * source is case-insensitive, and sorts the array by name hash only. GetObject builds a wrapper
 * key the same way and binary-searches for its hash. It then rewinds to the first entry of that
 * hash run and scans forward for an entry that also matches schema, class and exact text. Reload
 * must run before any lookup; Free drops the array until the next Reload.
 */
using System;
using System.Collections;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Internal
{
    internal class SQLObjectFinder
    {
        private static readonly SqlObjectComparer comparer = new SqlObjectComparer();

        private bool caseInsensetive;

        private SqlObject[]  data;

        internal void Free()
        {
            data = null;
        }

        internal ISqlObject GetObject(string name, SqlObjClass objectClass)
        {
            // An empty schema matches only entries whose stored schema is also empty, such as
            // objects that are not schema-scoped.
            return GetObject(name, string.Empty, objectClass);
        }

        internal ISqlObject GetObject(string name, string schema, SqlObjClass objectClass)
        {
            SqlObject key = new SqlObject(name, schema, objectClass, caseInsensetive);

            // BinarySearch lands on any entry in a run of equal name hashes, not necessarily the
            // first, so the loop below walks back before scanning forward; entries with different
            // names share a run when their hashes collide.
            int index = Array.BinarySearch(data, key, comparer);
            
            if (index >= 0)
            {
                for (; index > 0 && comparer.Compare(data[index - 1], key) == 0; --index)
                    ;

                for (; index < data.Length && comparer.Compare(data[index], key) == 0; ++index)
                {
                    if (data[index].Equals(key))
                        return data[index].sqlObject;
                }
            }

            return null;

        }

        internal void Reload(IScripting scripting)
        {
            data = new SqlObject[scripting.Objects.Count];
            caseInsensetive = scripting.Description.IsCaseInsensitive;
            int i = 0;
            foreach (ISqlObject sqlObject in scripting.Objects)
            {
                data[i] = new SqlObject(sqlObject, caseInsensetive);
                ++i;
            }
            Array.Sort(data, comparer);
        }

        private sealed class SqlObject : IEquatable<SqlObject>
        {
            private int nameHash;
            private string name = string.Empty;

            public readonly ISqlObject sqlObject;
            private SqlObjClass ObjectClass;
            private int schemaHash;
            private string schema = string.Empty;

            public SqlObject(ISqlObject sqlObj, bool isCaseInsensitive)
            {
                sqlObject = sqlObj;
                name = sqlObj.Name;
                if (sqlObj is ISql2005SchemaScopedObject)
                {
                    schema = ((ISql2005SchemaScopedObject)sqlObj).SchemaName;
                }

                Initialize(name, schema, sqlObj.ObjectClass, isCaseInsensitive);
            }

            public SqlObject(string name, string schema, SqlObjClass objectClass, bool isCaseInsensitive)
            {
                Initialize(name, schema, objectClass, isCaseInsensitive);
            }

            /// <summary>
            /// Classes match when their flag bits overlap or either side is Unknown, so a key of
            /// Unknown finds an object of any class; the final string comparison settles hash
            /// collisions.
            /// </summary>
            public bool Equals(SqlObject other)
            {
                if (other.nameHash == nameHash && schemaHash == other.schemaHash
                    && (((other.ObjectClass & ObjectClass) > 0UL)
                        || other.ObjectClass == SqlObjClass.Unknown
                        || ObjectClass == SqlObjClass.Unknown))
                {
                    return name == other.name && schema == other.schema;
                }
                return false;
            }

            public override int GetHashCode()
            {
                return nameHash;
            }

            private void Initialize(string name, string schema, SqlObjClass objectClass, bool isCaseInsensitive)
            {
                if (isCaseInsensitive)
                {
                    this.name = name.ToUpperInvariant();
                    this.schema = schema.ToUpperInvariant();
                }
                else
                {
                    this.name = name;
                    this.schema = schema;
                }
                ObjectClass = objectClass;
                nameHash = this.name.GetHashCode();
                schemaHash = this.schema.GetHashCode();
            }
        }

        private class SqlObjectComparer : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Orders purely by GetHashCode, which for entries is the name hash, so schema and
            /// class play no part in the sort order.
            /// </summary>
            public int Compare(object x, object y)
            {
                int h1 = x.GetHashCode();
                int h2 = y.GetHashCode();
                if (h1 == h2)
                {
                    return 0;
                }
                if (h1 < h2)
                {
                    return -1;
                }
                return 1;
            }

            #endregion
        }
    }
}
