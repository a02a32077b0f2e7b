using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features
{
    /// <summary>
    /// One name/value pair taken from a feature's property bag.
    /// </summary>
    public class FeaturePropertyMetadata : BaseMetadata
    {
        internal FeaturePropertyMetadata(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets the name of the feature property.
        //
        // Returns:
        //     System.String
        public string Name { get; internal set; }

        //
        // Summary:
        //     Gets the value of the feature property.
        //
        // Returns:
        //     System.String
        public string Value { get; internal set; }
    }
}
