/*
 * Matches keys that wrap a full ObjectName by comparing the server, database, schema and object
 * name parts, plus the cached key hashes.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class ObjectNamedComparer : IEqualityComparer<SearchItem>
    {
        #region IEqualityComparer<SearchItem> Members
        public bool Equals(SearchItem x, SearchItem y)
        {
            if (x == null || y == null)
                return false;

            ObjectNamedKey keyx = (ObjectNamedKey)x.Key;
            ObjectNamedKey keyy = (ObjectNamedKey)y.Key;

            // A key without an ObjectName matches nothing, not even another name-less key.
            if (keyx.Name == null || keyy.Name == null)
                return false;

            // Parts compare with string equality, so case matters unless both keys were
            // lower-cased by KeyHelper.GetObjectNamedKey.
            return 
                (keyx.Name.DatabaseName == keyy.Name.DatabaseName &&
                keyx.Name.Name == keyy.Name.Name &&
                keyx.Name.SchemaName == keyy.Name.SchemaName &&
                keyx.Name.ServerName == keyy.Name.ServerName &&
                keyx.GetHashCode() == keyy.GetHashCode());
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
