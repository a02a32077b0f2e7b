using System;
using System.Reflection;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    //
    // Summary:
    //     Represents an App Catalog site collection.
    public class AppCatalog : BaseMetadata
    {
        /// <summary>
        /// Reads values from non-public properties by reflection. Any failure, whether a missing
        /// property, an unopenable site or a null owner, is swallowed and leaves the remaining
        /// fields null.
        /// </summary>
        public AppCatalog(object spObject) : base(spObject)
        {
            // A null spObject throws here, outside the try block.
            System.Type type = spObject.GetType();
            try
            {
                HostSiteFullUrl = (Uri)type.GetProperty("HostSiteFullUrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                HostSiteId = (Guid)type.GetProperty("HostSiteId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                HostSiteUrl = (Uri)type.GetProperty("HostSiteUrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);                

                // The site is opened by ID, so HostSiteId must already be set; both site and web
                // are disposed when the block ends.
                using (SPSite site = new SPSite(HostSiteId))
                {
                    using (SPWeb web = site.OpenWeb())
                    {
                        // These are set in order, so a failure partway through keeps the values
                        // already read and leaves the rest null.
                        HostSiteName = web.Title;
                        PrimaryAdministrator = site.Owner.Name;
                        PrimaryAdministratorLogin = site.Owner.LoginName;
                        // Gives the settings.aspx page inside the web's layouts folder.
                        SettingsPageUrl = SPUrlUtility.CombineUrl(SPUtility.GetWebLayoutsFolder(web), "settings.aspx");

                    }
                }
            }
            catch { }
        }

        //
        // Summary:
        //     Gets the full URL of this App Catalog site collection.
        //
        // Returns:
        //     System.Uri
        public Uri HostSiteFullUrl { get; internal set; }

        //
        // Summary:
        //     Gets the ID of this App Catalog site collection.
        //
        // Returns:
        //     System.Guid
        public Guid HostSiteId { get; internal set; }

        //
        // Summary:
        //     Gets the name of this App Catalog site collection.
        //
        // Returns:
        //     System.String
        public string HostSiteName { get; internal set; }

        //
        // Summary:
        //     Gets the path of this App Catalog site collection.
        //
        // Returns:
        //     System.Uri
        public Uri HostSiteUrl { get; internal set; }

        //
        // Summary:
        //     Gets the primary administrator of this App Catalog site collection.
        //
        // Returns:
        //     System.String
        public string PrimaryAdministrator { get; internal set; }

        //
        // Summary:
        //     Gets the login of the primary administrator of this App Catalog site collection.
        //
        // Returns:
        //     System.String
        public string PrimaryAdministratorLogin { get; internal set; }

        //
        // Summary:
        //     Gets the URL for settings of this App Catalog site collection.
        //
        // Returns:
        //     System.String
        public string SettingsPageUrl { get; internal set; }
    }
}
