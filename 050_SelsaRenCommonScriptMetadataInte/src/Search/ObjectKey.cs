/*
 * Key for a schema-scoped object, holding its type, an optional schema and its name, with a hash
 * taken once from the name alone.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    /// <summary>
    /// Key used for fast search in hashtable.
    /// 
    /// Contains name of object
    /// </summary>
    internal class ObjectKey
    {
        private readonly string name;
        private readonly string schemaName;
        private readonly SqlTypes objectType;

        /// <summary>
        /// Computed once in the constructor from the name only. Keys that differ only in schema or
        /// type therefore land in the same hash run of a SearchCollection, and the comparer tells
        /// them apart.
        /// </summary>
        private int hashCode;
        #region Constructor, Calculate hash and Equals
        internal ObjectKey(SqlTypes objectType, string schemaName, string name)
        {
            this.name = name;
            this.schemaName = schemaName;
            this.objectType = objectType;
            CalculateHash();
        }

        /// <summary>
        /// name Object key
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        public string SchemaName
        {
            get
            {
                return schemaName;
            }
        }

        public SqlTypes ObjectType
        {
            get
            {
                return objectType;
            }
        }

        private void CalculateHash()
        {
            // name must be non-null; KeyHelper.GetObjectKey returns no key for a null name.
            hashCode = name.GetHashCode();
        }

        public override int GetHashCode()
        {
            return hashCode;
        }
        #endregion

        public override string ToString()
        {
            // Example: schema dbo and name T print as dbo.T, while a null schema prints just T.
            if (schemaName == null)
                return name;
            return String.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}.{1}",schemaName, name);
        }
    }
}
