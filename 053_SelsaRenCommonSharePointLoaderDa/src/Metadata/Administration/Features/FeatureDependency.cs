/*
 * Describes one activation dependency of a feature definition, naming the required feature by ID
 * together with a minimum version.
 */
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features
{
    public class FeatureDependency : BaseMetadata
    {
        internal FeatureDependency(object spObject) : base(spObject)
        {
        }

        public System.Guid FeatureId { get; internal set; }

        public System.Version MinimumVersion { get; internal set; }
    }
}
