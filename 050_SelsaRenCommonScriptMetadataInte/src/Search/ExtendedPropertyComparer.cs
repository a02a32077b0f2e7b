/*
 * Decides whether two search items refer to the same extended property by comparing their
 * ExObjectKey keys. It checks the cached hash codes first, then the property name and all three
 * levels of object name and type.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;


namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class ExtendedPropertyComparer: IEqualityComparer<SearchItem>
    {
        #region IEqualityComparer<SearchItem> Members
        public bool Equals(SearchItem x, SearchItem y)
        {
            // A null item never equals anything, including another null.
            if (x == null || y == null)
                return false;

            // Both keys must be ExObjectKey instances, such as those made by
            // KeyHelper.GetExObjectKey; any other key type makes the cast throw.
            ExObjectKey keyx = (ExObjectKey)x.Key;
            ExObjectKey keyy = (ExObjectKey)y.Key;

            return 
                (keyx.GetHashCode() == keyy.GetHashCode() &&
                keyx.Name == keyy.Name &&
                keyx.Level0ObjectName == keyy.Level0ObjectName &&
                keyx.Level0ObjectType == keyy.Level0ObjectType &&
                keyx.Level1ObjectName == keyy.Level1ObjectName &&
                keyx.Level1ObjectType == keyy.Level1ObjectType &&
                keyx.Level2ObjectName == keyy.Level2ObjectName &&
                keyx.Level2ObjectType == keyy.Level2ObjectType );
        }

        public int GetHashCode(SearchItem obj)
        {
            if (obj == null)
                return 0;
            return obj.GetHashCode();
        }
        #endregion
    }
}
