/*
 * Matches sub-object keys by exact child name, by parent id and by at least one shared type flag.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class SubObjectComparer : IEqualityComparer<SearchItem>
    {
        #region IEqualityComparer<SearchItem> Members

        public bool Equals(SearchItem x, SearchItem y)
        {
            SubObjectKey keyx = x.Key as SubObjectKey;
            SubObjectKey keyy = y.Key as SubObjectKey;

            // Name uses string equality, so case is ignored only if KeyHelper.GetSubObjectKey
            // lowered both names.
            if(keyx.Name == keyy.Name&&
                keyx.ParentId == keyy.ParentId&& 
                ((keyx.SubObjectType & keyy.SubObjectType) > 0))
                return true;

            return false;
        }

        public int GetHashCode(SearchItem obj)
        {
            return obj.GetHashCode();
        }
        #endregion
    }
}
