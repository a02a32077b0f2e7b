/*
 * Matches object keys by name and by overlapping type flags, and can also require equal schemas,
 * for lookups in a SearchCollection.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class ObjectComparer : IEqualityComparer<SearchItem>
    {
        private bool compareSchema;

        public ObjectComparer(bool compareSchema)
        {
            this.compareSchema = compareSchema;
        }

        public bool Equals(SearchItem x, SearchItem y)
        {
            if (x == null || y == null)
                return false;

            ObjectKey keyx = (ObjectKey)x.Key;
            ObjectKey keyy = (ObjectKey)y.Key;

            // Types match when their flag values share at least one bit, so a probe key with
            // combined flags finds an object of any of those types. ObjectKey hashes only the
            // name, so with compareSchema false a lookup finds the same name in any schema.
            if ((keyx.Name==keyy.Name)&&((keyx.ObjectType & keyy.ObjectType) > 0))
            {
                if (compareSchema == false)
                    return true;
                if (keyx.SchemaName == keyy.SchemaName)
                    return true;
            }
            return false;
        }

        public int GetHashCode(SearchItem obj)
        {
            if (obj == null)
                return 0;
            return obj.GetHashCode();
        }
    }
}
