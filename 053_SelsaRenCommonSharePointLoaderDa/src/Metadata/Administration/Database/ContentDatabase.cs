using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Microsoft.SharePoint.Administration;

using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    //
    // Summary:
    //     Manages SQL Server content databases for Microsoft SharePoint Foundation.
    public class ContentDatabase : DatabaseMetadata
    {
        /// <summary>
        /// Everything about the database itself, such as its size, files and status, is read by the
        /// DatabaseMetadata constructor.
        /// </summary>
        internal ContentDatabase(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets the corruption checker.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDatabaseCorruptionChecker
        [ExcludeFromCodeCoverage]
        [Data.Ignore]
        internal object CorruptionChecker
        {
            // Only kept in memory: it is internal and marked Ignore, so it is never written out.
            get;
            set;
        }

        //
        // Summary:
        //     Gets the most recent (not yet used) change token for the content database object.
        //
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPChangeToken
        public ChangeToken CurrentChangeToken { get; internal set; }

        //
        // Summary:
        //     Gets the number of site collections that currently exist in the database.
        //
        // Returns:
        //     System.Int32
        public int CurrentSiteCount { get; internal set; }

        //
        // Summary:
        //     Gets the database extensions.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPContentDatabaseExtensionCollection
        public List<ContentDatabaseExtension> DatabaseExtensions { get; internal set; }

        //
        // Summary:
        //     Gets the set of lists in a site collection database that can provide notifications
        //     when changes occur.
        //
        // Returns:
        //     System.Collections.Generic.IEnumerable<Microsoft.SharePoint.Administration.FollowableList>
        public List<FollowableList> FollowableLists { get; internal set; }

        //
        // Summary:
        //     Gets whether the database should be considered as read-only.
        //
        // Returns:
        //     System.Boolean
        public bool IsReadOnly { get; internal set; }

        //
        // Summary:
        //     Gets the maintenance windows.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.MaintenanceWindow
        public List<MaintenanceWindow> MaintenanceWindows { get; internal set; }

        //
        // Summary:
        //     Gets the maximum number of site collections that can be created in the database.
        //
        // Returns:
        //     System.Int32
        public int MaximumSiteCount { get; internal set; }

        //
        // Summary:
        //     Gets a value that indicates whether this database or any of its child objects require
        //     upgrading.
        //
        // Returns:
        //     System.Boolean
        [ExcludeFromCodeCoverage]
        [Data.Ignore]
        internal bool NeedsUpgradeIncludeChildren
        {
            // Only kept in memory, like CorruptionChecker, and never written out.
            get;
            set;
        }

        //
        // Summary:
        //     Gets the preferred timer service instance.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPDatabaseServiceInstance
        [Topology]
        public TimerServiceInstance PreferredTimerServiceInstance { get; internal set; }

        //
        // Summary:
        //     Gets the remote blob storage settings for the content database.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.RemoteBlobStorageSettings
        public AutoSerializingBaseItem RemoteBlobStorageSettings { get; internal set; }

        //
        // Summary:
        //     Gets the Microsoft SharePoint Foundation Search service instance.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPSearchServiceInstance
        [Topology]
        public Administration.Services.ServiceInstanceMetadata SearchServiceInstance { get; internal set; }

        //
        // Summary:
        //     Gets the server where the content database is located.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPServer
        [Topology]
        [Data.Ignore]
        public ServerMetadata Server { get; internal set; }

        //
        // Summary:
        //     Gets the site collections in the content database.
        //
        // Returns:
        //     System.Collections.Generic.List<SiteMetadata>
        [Topology]
        public List<SiteMetadata> Sites { get; internal set; }

        //
        // Summary:
        //     Gets the site subscriptions in the content database.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPSiteSubscriptionCollection
        public List<SiteSubscriptionMetadata> SiteSubscriptions { get; internal set; }

        //
        // Summary:
        //     Gets the number of sites at which you receive a warning before the greatest number
        //     of allowable sites are created.
        //
        // Returns:
        //     System.Int32
        public int WarningSiteCount { get; internal set; }

        //
        // Summary:
        //     Gets the web application where this content database is located.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPWebApplication
        [Topology]
        [Data.Ignore]
        public WebApplicationMetadata WebApplication { get; internal set; }

        /// <summary>
        /// Runs the base topology load first, which sets Server, and then adds the sites list and
        /// the web application.
        /// </summary>
        public override void LoadTopology(object spObject)
        {
            // The base cast uses "as". If spObject is not an SPDatabase, the base call fails
            // before anything below it runs.
            base.LoadTopology(spObject);

            // An existing Sites list is kept as it is; only a null list is replaced with an empty
            // one.
            if (Sites == null)
            {
                Sites = new List<SiteMetadata>();
            }

            // A direct cast, so a database object that is not a content database throws
            // InvalidCastException here.
            SPContentDatabase cntDB = (SPContentDatabase)spObject;
            // The Central Administration web application gets its own metadata type, so callers
            // can distinguish it from ordinary web applications.
            if (cntDB.WebApplication is SPAdministrationWebApplication)
            {
                WebApplication = new AdministrationWebApplicationMetadata(cntDB.WebApplication);
            }
            else
            {
                WebApplication = new WebApplicationMetadata(cntDB.WebApplication);
            }
        }
    }
}
