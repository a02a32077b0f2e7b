/*
 * Metadata record for a user profile core property. It holds names, description, flags for alias,
 * multiple values, search, section and upgrade, and the length, managed property name, separator,
 * type and use count.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class CoreProperty : BaseMetadata
    {
        public CoreProperty(object spObject)
            : base(spObject)
        {
        }

        public string Description { get; internal set; }

        public string DisplayName { get; internal set; }

        public bool IsAlias { get; internal set; }

        public bool IsMultivalued { get; internal set; }

        public bool IsSearchable { get; internal set; }

        public bool IsSection { get; internal set; }

        public bool IsUpgrade { get; internal set; }

        public bool IsUpgradePrivate { get; internal set; }

        public int Length { get; internal set; }

        public string ManagedPropertyName { get; internal set; }

        public string Name { get; internal set; }

        public MultiValueSeparator Separator { get; internal set; }

        /// <summary>
        /// Typed as BaseMetadata, so any metadata wrapper can be attached here, and it can be null.
        /// </summary>
        public BaseMetadata TermSet { get; internal set; }

        public string Type { get; internal set; }

        public int UseCount { get; internal set; }
    }
}
