using System;

using Microsoft.SharePoint.Administration.RightsManagement;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    //
    // Summary:
    //     Represents information about a licensed app.
    public class LicensedAppInfo : BaseMetadata
    {
        /// <summary>
        /// Reads values from non-public properties by reflection. The first failure stops reading,
        /// and the remaining fields keep their defaults.
        /// </summary>
        public LicensedAppInfo(object spObject) : base(spObject)
        {
            // A null spObject throws here, outside the try block.
            var type = spObject.GetType();
            try
            {
                AppName = (String)type.GetProperty("AppName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(spObject, null);
                IconUrl = (Uri)type.GetProperty("IconUrl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(spObject, null);
                ProductId = (Guid)type.GetProperty("ProductId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(spObject, null);
                ProviderName = (String)type.GetProperty("ProviderName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(spObject, null);
                TenantId = (Guid)type.GetProperty("TenantId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(spObject, null);
            }
            catch { }
        }

        //
        // Summary:
        //     Gets the name of the licensed app.
        //
        // Returns:
        //     System.String
        public string AppName { get; internal set; }

        //
        // Summary:
        //     Gets the icon URL of the licensed app.
        //
        // Returns:
        //     System.Uri
        public Uri IconUrl { get; internal set; }

        //
        // Summary:
        //     Gets the product ID of the licensed app.
        //
        // Returns:
        //     System.Guid
        public Guid ProductId { get; internal set; }

        //
        // Summary:
        //     Gets the provider name of the licensed app.
        //
        // Returns:
        //     System.String
        public string ProviderName { get; internal set; }

        //
        // Summary:
        //     Gets the tenant ID of the licensed app.
        //
        // Returns:
        //     System.Guid
        public Guid TenantId { get; internal set; }
    }
}
