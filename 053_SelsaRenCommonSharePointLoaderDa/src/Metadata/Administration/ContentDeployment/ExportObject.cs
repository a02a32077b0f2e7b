using System;

using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Deployment;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    //
    // Summary:
    //     Represents an object that is included in a content deployment package.
    public class ExportObject : BaseMetadata
    {
        /// <summary>
        /// All values are left at their defaults until code outside this class sets them.
        /// </summary>
        public ExportObject(object spObject) : base(spObject)
        {

        }

        //
        // Summary:
        //     Specifies whether to exclude all child objects when packaging this object.
        //
        // Returns:
        //     System.Boolean
        public bool ExcludeChildren { get; internal set; }

        //
        // Summary:
        //     Gets or sets a token that identifies the last updates to the specific object
        //     to which the export object points.
        //
        // Returns:
        //     System.String
        public string ExportChangeToken { get; internal set; }

        //
        // Summary:
        //     Gets a unique identifier for a content deployment object.
        //
        // Returns:
        //     System.Guid
        public Guid Id { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that specifies which descendants of the object are
        //     included.
        //
        // Returns:
        //     Microsoft.SharePoint.Deployment.IncludeDescendants
        public IncludeDescendants IncludeDescendants { get; internal set; }

        //
        // Summary:
        //     Gets a unique identifier for the parent of the object being included in a content
        //     deployment package.
        //
        // Returns:
        //     System.Guid
        public Guid ParentId { get; internal set; }

        //
        // Summary:
        //     Gets the type of the object.
        //
        // Returns:
        //     Microsoft.SharePoint.Deployment.DeploymentObjectType
        public DeploymentObjectType Type { get; internal set; }

        //
        // Summary:
        //     Gets the URL for the object.
        //
        // Returns:
        //     System.String
        public string Url { get; internal set; }
    }
}
