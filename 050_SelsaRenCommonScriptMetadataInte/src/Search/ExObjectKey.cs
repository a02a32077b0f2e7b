#region Using Directives

using System;

#endregion Using Directives

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    /// <summary>
    /// Class that provides database extended object properties key.
    /// </summary>
    internal class ExObjectKey
    {
        private int hashCode;
        private readonly string name = String.Empty;
        private readonly string level0_object_name = String.Empty;
        private readonly string level0_object_type = String.Empty;
        private readonly string level1_object_name = String.Empty;
        private readonly string level1_object_type = String.Empty;
        private readonly string level2_object_name = String.Empty;
        private readonly string level2_object_type = String.Empty;

        /// <summary>
        /// Constructs database extended object properties key.
        /// </summary>
        /// <param name="name">Name of the extended property key.</param>
        /// <param name="level0_object_name">Name of the level 0 key.</param>
        /// <param name="level0_object_type">Name of the level 0 type.</param>
        /// <param name="level1_object_name">Name of the level 1 key.</param>
        /// <param name="level1_object_type">Name of the level 1 type.</param>
        /// <param name="level2_object_name">Name of the level 2 key.</param>
        /// <param name="level2_object_type">Name of the level 2 type.</param>
        internal ExObjectKey(string name, string level0_object_name, string level0_object_type, string level1_object_name,
            string level1_object_type, string level2_object_name, string level2_object_type)
        {
            this.name = name;
            this.level0_object_name = level0_object_name;
            this.level0_object_type = level0_object_type;
            this.level1_object_name = level1_object_name;
            this.level1_object_type = level1_object_type;
            this.level2_object_name = level2_object_name;
            // Every part must be non-null, because CalculateHash calls GetHashCode on each.
            this.level2_object_type = level2_object_type;

            CalculateHash();
        }

        /// <summary>
        /// Provides the name of the extended property key.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Provides the level 0 object key name.
        /// </summary>
        public string Level0ObjectName
        {
            get
            {
                return this.level0_object_name;
            }
        }

        /// <summary>
        /// Provides the level 0 object type.
        /// </summary>
        public string Level0ObjectType
        {
            get
            {
                return this.level0_object_type;
            }
        }

        /// <summary>
        /// Provides the level 1 object key name.
        /// </summary>
        public string Level1ObjectName
        {
            get
            {
                return this.level1_object_name;
            }
        }

        /// <summary>
        /// Provides the level 1 object type.
        /// </summary>
        public string Level1ObjectType
        {
            get
            {
                return this.level1_object_type;
            }
        }

        /// <summary>
        /// Provides the level 2 object key name.
        /// </summary>
        public string Level2ObjectName
        {
            get
            {
                return this.level2_object_name;
            }
        }

        /// <summary>
        /// Provides the level 2 object type key.
        /// </summary>
        public string Level2ObjectType
        {
            get
            {
                return this.level2_object_type;
            }
        }

        /// <summary>
        /// Calculates object hash code using all key parts.
        /// </summary>
        private void CalculateHash()
        {
            // XOR makes the hash independent of part order, and two equal parts cancel each other
            // out.
            hashCode = this.name.GetHashCode();
            hashCode ^= this.level0_object_name.GetHashCode();
            hashCode ^= this.level0_object_type.GetHashCode();
            hashCode ^= this.level1_object_name.GetHashCode();
            hashCode ^= this.level1_object_type.GetHashCode();
            hashCode ^= this.level2_object_name.GetHashCode();
            hashCode ^= this.level2_object_type.GetHashCode();
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>Retuns key hash code</returns>
        public override int GetHashCode()
        {
            return hashCode;
        }
    }
}
