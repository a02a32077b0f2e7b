using System;
using System.Collections.Generic;

using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Deployment;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    //
    // Summary:
    //     Contains a set of deployment jobs that copy farm data between a currently
    //     selected source farm and a destination farm.
    public class ContentDeploymentPath : BaseMetadata
    {
        /// <summary>
        /// Every value is filled from outside this class. ParentCollection and QuickDeployJob are
        /// marked Ignore and never written out.
        /// </summary>
        public ContentDeploymentPath(object spObject) : base(spObject)
        {

        }

        //
        // Summary:
        //     Gets or sets the authentication type that the destination Web application is
        //     set to.
        //
        // Returns:
        //     System.String
        public string AuthenticationType { get; internal set; }

        //
        // Summary:
        //     Gets the collection of deployment paths and objects that were imported during
        //     the most recent content deployment jobs.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentObjectStatusCollection
        public Dictionary<string, DeploymentStatus> DeploymentStatusDictionary { get; internal set; }

        //
        // Summary:
        //     Gets or sets a description for the content deployment path.
        //
        // Returns:
        //     System.String
        public string Description { get; internal set; }

        //
        // Summary:
        //     Gets or sets the URI of the destination Farm Central Administration Web application
        //     to which objects are imported during a content deployment job.
        //
        // Returns:
        //     System.Uri
        public Uri DestinationAdminServerUri { get; internal set; }

        //
        // Summary:
        //     Gets or sets the URI of the destination Web server to which objects are imported
        //     during a content deployment job.
        //
        // Returns:
        //     System.Uri
        public Uri DestinationServerUri { get; internal set; }

        //
        // Summary:
        //     Gets or sets the URL of the destination site collection to which the import
        //     is made.
        //
        // Returns:
        //     System.String
        public string DestinationSiteCollection { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates if the deployment will be compressed before
        //     being transferred to the destination.
        //
        // Returns:
        //     System.Boolean
        public bool EnableCompression { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates whether event receivers will run for imported
        //     content.
        //
        // Returns:
        //     System.Boolean
        public bool EnableEventReceivers { get; internal set; }

        //
        // Summary:
        //     Gets or sets the unique identifier of the content deployment path.
        //
        // Returns:
        //     System.Guid
        public Guid Id { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates the Security setting used during each import
        //     operation.
        //
        // Returns:
        //     Microsoft.SharePoint.Deployment.IncludeSecurity
        public IncludeSecurity IncludeSecurity { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates user information in the destination.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ImportUserInfoDateTimeOption
        public ImportUserInfoDateTimeOption IncludeUserInfoDateTime { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates if the deployment path is enabled.
        //
        // Returns:
        //     System.Boolean
        public bool IsPathEnabled { get; internal set; }

        //
        // Summary:
        //     Gets the collection of deployment jobs that manages hosting data during deployment
        //     operations.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentJobCollection
        public List<ContentDeploymentJob> Jobs { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates if temporary files will be kept after the
        //     deployment process is completed.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.TemporaryFilesOption
        public TemporaryFilesOption KeepTemporaryFiles { get; internal set; }

        //
        // Summary:
        //     Gets or sets the name of the deployment path.
        //
        // Returns:
        //     System.String
        public string Name { get; internal set; }

        //
        // Summary:
        //     Gets the collection to which the content deployment path belongs.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentPathCollection
        [Data.Ignore]
        internal object ParentCollection { get; set; }

        //
        // Summary:
        //     Gets or sets the clear-text credentials that are used to authenticate to the
        //     destination server.
        //
        // Returns:
        //     System.String
        public string Password { get; internal set; }

        //
        // Summary:
        //     Gets the QuickDeployJob for the Path.
        //
        // Returns:
        //     ContentDeploymentJob
        [Data.Ignore]
        public object QuickDeployJob { get; set; }

        //
        // Summary:
        //     Gets or sets the URI of the source Web server from which objects are exported
        //     during a content deployment job.
        //
        // Returns:
        //     System.Uri
        public Uri SourceServerUri { get; internal set; }

        //
        // Summary:
        //     Gets or sets the URL of the source site collection from which the export is
        //     made.
        //
        // Returns:
        //     System.String
        public string SourceSiteCollection { get; internal set; }

        //
        // Summary:
        //     Gets or sets the user name that is used to authenticate on the destination server.
        //
        // Returns:
        //     System.String
        public string UserId { get; internal set; }
    }
}
