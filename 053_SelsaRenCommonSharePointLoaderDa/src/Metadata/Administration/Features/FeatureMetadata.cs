using System.Collections.Generic;

using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features
{
    //
    // Summary:
    //     Represents a feature.
    public class FeatureMetadata : BaseMetadata
    {
        /// <summary>
        /// A single activated feature instance. Definition and the other values are set from
        /// outside this class.
        /// </summary>
        internal FeatureMetadata(object feature) : base(feature)
        {
        }

        //
        // Summary:
        //     Gets the definition of the current instance feature.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPFeatureDefinition
        public FeatureDefinitionMetadata Definition { get; internal set; }

        //
        // Summary:
        //     Gets the GUID that identifies the activated instance of a feature definition.
        //
        // Returns:
        //     System.Guid
        public System.Guid DefinitionId { get; internal set; }

        //
        // Summary:
        //     Gets the scope of the feature instance.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPFeatureDefinitionScope
        public FeatureDefinitionScope FeatureDefinitionScope { get; internal set; }

        //
        // Summary:
        //     Gets the collection of SharePoint feature properties.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPFeatureProperty
        public List<FeaturePropertyMetadata> Properties { get; internal set; }

        //
        // Summary:
        //     Gets the local time at which the feature instance was activated.
        //
        // Returns:
        //     System.DateTime
        public System.DateTime TimeActivated { get; internal set; }

        //
        // Summary:
        //     Gets the activated version of the feature definition.
        //
        // Returns:
        //     System.Version
        public System.Version Version { get; internal set; }
    }
}
