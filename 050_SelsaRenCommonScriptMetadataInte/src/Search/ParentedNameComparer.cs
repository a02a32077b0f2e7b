/*
 * Matches keys of named children under a named parent. It compares the child name unless that
 * check is turned off, the parent name and overlapping type flags always, and the parent schema
 * optionally.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class ParentedNameComparer : IEqualityComparer<SearchItem>
    {
        private readonly bool compareParentSchema;
        private readonly bool compareName;

        public ParentedNameComparer(bool compareParentSchema)
        {
            this.compareParentSchema = compareParentSchema;
            // The single-argument form always compares child names.
            compareName = true;
        }
        
        public ParentedNameComparer(bool compareParentSchema, bool compareName)
        {
            this.compareParentSchema = compareParentSchema;
            this.compareName = compareName;
        }
        #region IEqualityComparer<SearchItem> Members

        public bool Equals(SearchItem x, SearchItem y)
        {
            ParentedObjectNameKey keyx = (ParentedObjectNameKey)x.Key;
            ParentedObjectNameKey keyy = (ParentedObjectNameKey)y.Key;

            // The cached hash of the child name is checked first, as a cheap rejection before the
            // full string comparison.
            if (compareName && keyx.SecondHashCode != keyy.SecondHashCode)
                    return false;

            if (compareName && !keyx.Name.Equals(keyy.Name))
                return false;

            // With compareName false only the parent and the type matter, so a probe from the
            // name-less ParentedObjectNameKey constructor matches every child of that parent.
            if (keyx.ParentName == keyy.ParentName && 
                ((keyx.SubObjectType & keyy.SubObjectType) > 0))
            {
                if (!compareParentSchema)
                    return true;
                if (keyx.ParentSchema == keyy.ParentSchema)
                    return true;
            }

            return false;
        }

        public int GetHashCode(SearchItem obj)
        {
            return obj.GetHashCode();
        }
        #endregion
    }
}
