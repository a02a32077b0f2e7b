using System;
using System.Collections;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// This class searches the objects in the database
    /// </summary>
    internal class SQLObjectFinder
    {
        /// <summary>
        /// Stores the SQLObjectComparer object
        /// </summary>
        private static readonly SqlObjectComparer comparer = new SqlObjectComparer();

        /// <summary>
        /// Stores the flag weather object is case sensitive
        /// </summary>
        private bool caseInsensetive;

        /// <summary>
        /// Stores all database objects
        /// </summary>
        private SqlObject[] data;

        /// <summary>
        /// Reload objects into the collection
        /// </summary>
        /// <param name="scripting">Scripting object</param>
        internal void Reload(IScripting scripting)
        {
            // The array size comes from Count, so the enumeration must yield exactly that many
            // objects.
            data = new SqlObject[scripting.Objects.Count];
            caseInsensetive = scripting.Description.IsCaseInsensitive;
            int index = 0;
            foreach (ISqlObject obj in scripting.Objects)
            {
                data[index] = new SqlObject(obj, caseInsensetive);
                ++index;
            }
            // Sorted by name hash so that GetObject can binary search. Reload must run before any
            // GetObject call, and again after Free.
            Array.Sort(data, comparer);
        }

        /// <summary>
        /// Gets the certain SQL object
        /// </summary>
        /// <param name="name">Object name</param>
        /// <param name="objectClass">Object class</param>
        /// <returns></returns>
        internal ISqlObject GetObject(string name, SqlObjClass objectClass)
        {
            // An empty schema matches objects that are not schema scoped, because their schema
            // stays empty.
            return GetObject(name, string.Empty, objectClass);
        }

        /// <summary>
        /// Gets the certain SQL object
        /// </summary>
        /// <param name="name">Object name</param>
        /// <param name="schema">Object schema name</param>
        /// <param name="objectClass">Object class</param>
        /// <returns></returns>
        internal ISqlObject GetObject(string name, string schema, SqlObjClass objectClass)
        {
            // The probe is normalized with the same case rule as the stored entries. Otherwise
            // upper-cased stored names would never match.
            var findItem = new SqlObject(name, schema, objectClass, caseInsensetive);
            var index = Array.BinarySearch(data, findItem, comparer);
            if (index >= 0)
            {
                // Array.BinarySearch can hit the middle of a run of equal name hashes, so this
                // walks back to the run's start.
                for (; index > 0; --index)
                {
                    if (comparer.Compare(data[index - 1], findItem) != 0)
                    {
                        break;
                    }
                }
                // Scans forward through the run only. Equals then checks the schema and object
                // class.
                for (; index < data.Length; ++index)
                {
                    if (comparer.Compare(data[index], findItem) != 0)
                    {
                        break;
                    }
                    if (data[index].Equals(findItem))
                    {
                        return data[index].sqlObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Clears objects
        /// </summary>
        internal void Free()
        {
            data = null;
        }

        /// <summary>
        /// Stores the Database object
        /// </summary>
        private class SqlObject : IEquatable<SqlObject>
        {
            /// <summary>
            /// SQL object
            /// </summary>
            public readonly ISqlObject sqlObject;

            /// <summary>
            /// SQL object class
            /// </summary>
            private SqlObjClass ObjectClass;

            /// <summary>
            /// Name hash
            /// </summary>
            private int nameHash;

            /// <summary>
            /// Schema Hash
            /// </summary>
            private int schemaHash;

            /// <summary>
            /// Object name
            /// </summary>
            private string name = string.Empty;

            /// <summary>
            /// Object schema name
            /// </summary>
            private string schema = string.Empty;

            /// <summary>
            /// Class constructor
            /// </summary>
            /// <param name="sqlObj"></param>
            /// <param name="isCaseInsensitive"></param>
            public SqlObject(ISqlObject sqlObj, bool isCaseInsensitive)
            {
                sqlObject = sqlObj;
                name = sqlObj.Name;
                // Objects that are not schema scoped keep an empty schema.
                if (sqlObj is ISql2005SchemaScopedObject)
                {
                    schema = ((ISql2005SchemaScopedObject)sqlObj).SchemaName;
                }
                Initialize(name, schema, sqlObj.ObjectClass, isCaseInsensitive);
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="name"></param>
            /// <param name="schema"></param>
            /// <param name="objectClass"></param>
            /// <param name="isCaseInsensitive"></param>
            public SqlObject(string name, string schema, SqlObjClass objectClass, bool isCaseInsensitive)
            {
                Initialize(name, schema, objectClass, isCaseInsensitive);
            }

            /// <summary>
            /// Initializes object
            /// </summary>
            /// <param name="name"></param>
            /// <param name="schema"></param>
            /// <param name="objectClass"></param>
            /// <param name="isCaseInsensitive"></param>
            private void Initialize(string name, string schema, SqlObjClass objectClass, bool isCaseInsensitive)
            {
                if (isCaseInsensitive)
                {
                    // Case-insensitive databases compare upper-cased names and schemas, so
                    // "dbo.t1" and "DBO.T1" are the same object.
                    this.name = name.ToUpperInvariant();
                    this.schema = schema.ToUpperInvariant();
                }
                else
                {
                    this.name = name;
                    this.schema = schema;
                }
                ObjectClass = objectClass;
                // Both hashes come from the normalized strings, so they agree with the string
                // comparison in Equals.
                nameHash = this.name.GetHashCode();
                schemaHash = this.schema.GetHashCode();
            }

            /// <summary>
            /// Equals function
            /// </summary>
            /// <param name="other"></param>
            /// <returns></returns>
            public bool Equals(SqlObject other)
            {
                // The classes match when they share any flag bit, or when either side is
                // Undefined. The name and schema strings must always be equal as well.
                if ((other.nameHash == nameHash && schemaHash == other.schemaHash &&
                     (other.ObjectClass & ObjectClass) > 0) ||
                    other.ObjectClass == SqlObjClass.Undefined || ObjectClass == SqlObjClass.Undefined)
                {
                    if (name == other.name && schema == other.schema)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// The Get hash code function
            /// </summary>
            /// <returns></returns>
            public override int GetHashCode()
            {
                // Only the name hash is used, so objects with one name in several schemas or
                // classes form one run in the sorted array.
                return nameHash;
            }
        }
        
        /// <summary>
        /// Stores the SQL Comparer object
        /// </summary>
        private class SqlObjectComparer : IComparer
        {
            /// <summary>
            /// Compare function used for sorting database objects
            /// </summary>
            /// <param name="x">Database object</param>
            /// <param name="y">Database object</param>
            /// <returns></returns>
            public int Compare(object x, object y)
            {
                // Uses explicit comparisons instead of subtraction, which could overflow for
                // hashes of opposite sign.
                if (x.GetHashCode() == y.GetHashCode())
                {
                    return 0;
                }
                if (x.GetHashCode() < y.GetHashCode())
                {
                    return -1;
                }
                return 1;
            }
        }
    }
}
