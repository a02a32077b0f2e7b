/*
 * Pairs a search key with the data object it indexes. Its hash and its text both come from the
 * key, so the key must be non-null.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class SearchItem
    {
        private readonly object key;
        private readonly DataObject obj;

        /// <summary>
        /// Value is null for probe items that are built only to search.
        /// </summary>
        internal SearchItem(object key, DataObject value)
        {
            this.key = key;
            this.obj = value;
        }

        internal object Key
        {
            get 
            {
                return key;
            }
        }

        internal DataObject Value
        {
            get
            {
                return obj;
            }
        }

        public override int GetHashCode()
        {
            return key.GetHashCode();
        }

        public override string ToString()
        {
            return key.ToString();
        }
    }
}
