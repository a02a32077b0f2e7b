/*
 * Metadata record for a profile subtype. It exposes its properties in two forms: as a raw, ignored
 * object and as a typed list of ProfileSubtypeProperty.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class ProfileSubtype : BaseMetadata
    {
        public ProfileSubtype(object spObject)
            : base(spObject)
        {
        }

        public string DisplayName { get; internal set; }

        public string Name { get; internal set; }

        public ProfileType ProfileType { get; internal set; }

        [Ignore]
        internal object Properties { get; set; }

        public List<ProfileSubtypeProperty> PropertiesWithSection { get; internal set; }

        public int SubtypeID { get; internal set; }

        /// <summary>
        /// Returns DisplayName unchanged, so the result is null when no display name was assigned.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
