/*
 * Wraps an ObjectName as a search key whose hash is the ObjectName's own hash, read once at
 * construction.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class ObjectNamedKey
    {
        private readonly ObjectName name;
        private int hashCode;
        #region Constructor, Calculate hash and Equals

        internal ObjectNamedKey(ObjectName name)
        {
            this.name = name;
            CalculateHash();
        }

        /// <summary>
        /// name Object key
        /// </summary>
        public ObjectName Name
        {
            get
            {
                return name;
            }
        }

        private void CalculateHash()
        {
            // The hash is captured here, so it reflects the name parts as they were when the key
            // was built; name must be non-null at this point.
            hashCode = name.GetHashCode();
        }

        public override int GetHashCode()
        {
            return hashCode;
        }
        #endregion
    }
}
