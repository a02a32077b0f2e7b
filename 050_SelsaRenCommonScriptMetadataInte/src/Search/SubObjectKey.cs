/*
 * Key for a named child under a parent id, with a hash that mixes both.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    /// <summary>
    /// Key used for fast search in hashtable.
    /// 
    /// Contains name of object
    /// </summary>
    internal class SubObjectKey
    {
        private readonly SqlTypes subObjectType;
        private readonly int parent_id;
        private readonly string name;

        private int hashCode;
        #region Constructor, Calculate hash and Equals
        internal SubObjectKey(SqlTypes subObjectType, int parent_id, string name)
        {
            this.subObjectType = subObjectType;
            this.parent_id = parent_id;
            this.name = name;
            CalculateHash();
        }

        public SqlTypes SubObjectType
        {
            get
            {
                return subObjectType;
            }
        }

        public int ParentId
        {
            get
            {
                return parent_id;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        private void CalculateHash()
        {
            // The hash is the name hash XORed with the parent id, and name must be non-null.
            // Example: the same name under parents 3 and 5 gives hashes that differ in exactly the
            // bits where 3 and 5 differ (3 ^ 5 = 6), so they usually fall in different hash runs.
            hashCode = name.GetHashCode()^parent_id;
        }

        public override int GetHashCode()
        {
            return hashCode;
        }
        #endregion
    }
}
