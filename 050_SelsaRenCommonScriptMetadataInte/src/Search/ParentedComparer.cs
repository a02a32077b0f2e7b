/*
 * Matches parented keys on both parent ids and on overlapping type flags, ignoring any name.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class ParentedComparer : IEqualityComparer<SearchItem>
    {
        #region IEqualityComparer<SearchItem> Members

        public bool Equals(SearchItem x, SearchItem y)
        {
            ParentedObjectKey keyx = x.Key as ParentedObjectKey;
            ParentedObjectKey keyy = y.Key as ParentedObjectKey;

            // Types match when their flags share a bit, so a probe with combined type flags finds
            // children of any of those types, while a type of zero matches nothing.
            if( keyx.ParentId == keyy.ParentId && 
                keyx.ParentId2 == keyy.ParentId2 && 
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
