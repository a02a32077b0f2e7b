/*
 * Key for a child object, identified by its type and by one or two parent ids, with -1 marking an
 * unused second id.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    /// <summary>
    /// Key used for fast search in hashtable.
    /// </summary>
    internal class ParentedObjectKey
    {
        private readonly SqlTypes subObjectType;
        private readonly int parent_id1;
        /// <summary>
        /// Stays -1 when the single-id constructor is used, so single-parent keys equal only other
        /// keys whose second id is also -1.
        /// </summary>
        private readonly int parent_id2 = -1;

        private int hashCode;
        #region Constructor, Calculate hash and Equals

        internal ParentedObjectKey(SqlTypes subObjectType, int parent_id)
        {
            this.subObjectType = subObjectType;
            this.parent_id1 = parent_id;
            CalculateHash();
        }
        internal ParentedObjectKey(SqlTypes subObjectType, int parent_id1, int parent_id2)
        {
            this.subObjectType = subObjectType;
            this.parent_id1 = parent_id1;
            this.parent_id2 = parent_id2;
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
                return parent_id1;
            }
        }

        public int ParentId2
        {
            get
            {
                return parent_id2;
            }
        }

        private void CalculateHash()
        {
            // Only the first parent id feeds the hash, so in a SearchCollection all children of
            // one parent fall in one hash run, and ParentedComparer then checks the second id and
            // the type. Example: keys with ids (5,1) and (5,2) both hash to 5.
            hashCode = parent_id1;
        }

        public override int GetHashCode()
        {
            return hashCode;
        }
        #endregion
    }
}
