using System;

using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Deployment;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    //
    // Summary:
    //     Represents an object that describes an object that is included in a content deployment
    //     package.
    public class DeploymentStatus : BaseMetadata
    {
        /// <summary>
        /// All values are left at their defaults until code outside this class sets them.
        /// </summary>
        public DeploymentStatus(object spObject) : base(spObject)
        {

        }

        //
        // Summary:
        //     Gets a unique identifier for a content deployment status object.
        //
        // Returns:
        //     System.Guid
        public Guid Id { get; internal set; }

        //
        // Summary:
        //     Gets the setting of IncludeDescendants that was applied.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.IncludeDescendants
        public IncludeDescendants IncludeDescendants { get; internal set; }

        //
        // Summary:
        //     Gets the most recent export change token of the object that was exported in
        //     the most recent call to the ContentDeploymentStep.Export method.
        //
        // Returns:
        //     System.String
        public string LastExportChangeToken { get; internal set; }

        //
        // Summary:
        //     Gets the type of the object that is described in the content deployment status
        //     object.
        //
        // Returns:
        //     Microsoft.SharePoint.Deployment.DeploymentObjectType
        public DeploymentObjectType ObjectType { get; internal set; }

        //
        // Summary:
        //     Gets the URL of the deployment status.
        //
        // Returns:
        //     System.String
        public string Url { get; internal set; }
    }
}
