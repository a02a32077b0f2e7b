namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    using System.Collections.Generic;

    using SelsaRen.Common.ScriptMetadata.Internal.Objects;

    /// <summary>
    /// Implements the IEqualityComparer interface for the
    /// class which guarantees the uniqueness of the extended properties.
    /// </summary>
    internal class ExtendedPropertyComparer : IEqualityComparer<SearchItem>
    {
        /// <summary>
        /// Compare two extended properties.
        /// </summary>
        /// <param name="x">Extended properties to compare.</param>
        /// <param name="y">Extended properties to compare.</param>
        /// <returns>
        /// true if comparer, false otherwise.
        /// </returns>
        public bool Equals(SearchItem x, SearchItem y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            var xKey = (ExObjectKey)x.Key;
            var yKey = (ExObjectKey)y.Key;

            // Hash codes are compared first so a mismatch returns early; the field checks still
            // settle the result. Keys must be ExObjectKey, or the cast throws.
            return
                xKey.GetHashCode() == yKey.GetHashCode()
                && xKey.Name == yKey.Name
                && xKey.Level0ObjectName == yKey.Level0ObjectName
                && xKey.Level0ObjectType == yKey.Level0ObjectType
                && xKey.Level1ObjectName == yKey.Level1ObjectName
                && xKey.Level1ObjectType == yKey.Level1ObjectType
                && xKey.Level2ObjectName == yKey.Level2ObjectName
                && xKey.Level2ObjectType == yKey.Level2ObjectType;
        }

        /// <summary>
        /// Get the generated hash code.
        /// </summary>
        /// <param name="obj">Identifier of invoked method for generating has.</param>
        /// <returns> Returns genereted hash. </returns>
        public int GetHashCode(SearchItem obj)
        {
            if (obj == null)
            {
                // A null item hashes to 0, matching Equals, which never treats null as equal.
                return 0;
            }

            return obj.GetHashCode();
        }
    }
}
