using System;
using System.Collections.Generic;

using Microsoft.SharePoint.Administration;


namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    //
    // Summary:
    //     Provides tracking data about the upgrade status of the extension.
    public class ContentDatabaseExtension : AutoSerializingBaseItem
    {
        /// <summary>
        /// Upgrade tracking for one extension. All values are set from outside this class.
        /// </summary>
        public ContentDatabaseExtension(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets the main sequence type to complete this upgrade.
        //
        // Returns:
        //     System.Type
        public System.Type MainSequenceType { get; internal set; }

        //
        // Summary:
        //     Gets the database version originally created.
        //
        // Returns:
        //     System.Version
        public System.Version RestoredDatabaseVersion { get; internal set; }

        //
        // Summary:
        //     Gets the schemas for the version.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPSchemaVersion
        public List<BaseMetadata> SchemasForVersion { get; internal set; }

        //
        // Summary:
        //     Gets the version of the database for this extension.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPDatabaseVersion
        public System.Version Version { get; internal set; }
    }
}
