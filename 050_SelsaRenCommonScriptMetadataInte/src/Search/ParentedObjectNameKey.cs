/*
 * Key for a named child of a named parent, holding the child type, the parent's name and schema,
 * and the child's name. It carries two hashes. The main one comes from the parent name and places
 * the key in a SearchCollection; the second comes from the child name, and ParentedNameComparer
 * uses it to reject mismatches quickly.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;


namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    /// <summary>
    /// Key used for fast search in hashtable.
    /// 
    /// Contains name of object with schema and parent object
    /// </summary>
    internal class ParentedObjectNameKey
    {
        private readonly SqlTypes subObjectType;
        private readonly string parent_name;
        private readonly string parent_schema;
        private readonly string name;

        private int hashCode;
        private int secondHashCode;

        #region Constructor, Calculate hash and Equals
        internal ParentedObjectNameKey(SqlTypes subObjectType, ObjectName parent, string name, bool caseInsensitive)
        {
            this.subObjectType = subObjectType;
            // When caseInsensitive is set, the parent's name and schema are lower-cased here, but
            // the child name is stored as given; KeyHelper.GetParentedNameKey lowers it before
            // calling. The parent's Name must be non-null, since it is hashed, and so must
            // SchemaName when lowering applies.
            parent_name = caseInsensitive?parent.Name.ToLower() : parent.Name ;
            parent_schema = caseInsensitive? parent.SchemaName.ToLower() : parent.SchemaName;
            this.name = name;
            CalculateHash();
        }
        internal ParentedObjectNameKey(SqlTypes subObjectType, ObjectName parent, bool caseInsensitive)
        {
            this.subObjectType = subObjectType;
            parent_name = caseInsensitive ? parent.Name.ToLower() : parent.Name;
            parent_schema = caseInsensitive ? parent.SchemaName.ToLower() : parent.SchemaName;
            // An empty name keeps CalculateHash working and gives every name-less key the same
            // second hash.
            name = string.Empty;
            CalculateHash();
        }

        public SqlTypes SubObjectType
        {
            get
            {
                return subObjectType;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }


        internal int SecondHashCode
        {
            get
            {
                return secondHashCode;
            }
        }
        
        public string ParentName
        {
            get
            {
                return parent_name;
            }
        }

        public string ParentSchema
        {
            get
            {
                return parent_schema;
            }
        }

        private void CalculateHash()
        {
            hashCode = parent_name.GetHashCode();
            secondHashCode = name.GetHashCode();
        }

        public override int GetHashCode()
        {
            return hashCode;
        }
        #endregion
    }
}
