using System;
using System.Reflection;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.RightsManagement;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    //
    // Summary:
    //     Represents a license for a SharePoint App.
    public class AppLicense : BaseMetadata
    {
        /// <summary>
        /// Reads each value from a non-public property by reflection, in the order shown. The first
        /// failure stops reading, and every later field keeps its default.
        /// </summary>
        public AppLicense(object spObject) : base(spObject)
        {
            // A null spObject throws here, outside the try block.
            var type = spObject.GetType();
            try
            {
                AssetId = (String)type.GetProperty("AssetId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                BillingMarket = (String)type.GetProperty("BillingMarket", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                ContentMarket = (String)type.GetProperty("ContentMarket", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                CurrentUserCount = (Int32)type.GetProperty("CurrentUserCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                DeploymentId = (Guid)type.GetProperty("DeploymentId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                ExpirationDate = (DateTime)type.GetProperty("ExpirationDate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                IsLicenseExpired = (Boolean)type.GetProperty("IsLicenseExpired", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                IsTestLicense = (Boolean)type.GetProperty("IsTestLicense", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                IsTokenExpired = (Boolean)type.GetProperty("IsTokenExpired", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                IsUnlimitedTimeTrial = (Boolean)type.GetProperty("IsUnlimitedTimeTrial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                LicenseAcquisitionDate = (DateTime)type.GetProperty("LicenseAcquisitionDate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                LicenseId = (Guid)type.GetProperty("LicenseId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                // Parsed by its text name, ignoring case, so the source enum only has to match
                // this enum by name.
                LicenseType = (AppLicenseType)Enum.Parse(typeof(AppLicenseType), type.GetProperty("LicenseType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null).ToString(), true);
                LicenseTypeRank = (Int32)type.GetProperty("LicenseTypeRank", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                MaxUserCount = (Int32)type.GetProperty("MaxUserCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                // Matched by name, ignoring case, in the same way as LicenseType.
                OmexLicenseType = (OfficeMarketplaceLicenseType)Enum.Parse(typeof(OfficeMarketplaceLicenseType), type.GetProperty("OmexLicenseType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null).ToString(), true);
                OmexLicenseTypeRank = (Int32)type.GetProperty("OmexLicenseTypeRank", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                // ProductId and TenantId also allow public properties; the other properties are
                // looked up as non-public only.
                ProductId = (Guid)type.GetProperty("ProductId", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(spObject, null);
                PurchaserIdentity = (String)type.GetProperty("PurchaserIdentity", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                RemainingDays = (Int32)type.GetProperty("RemainingDays", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
                TenantId = (Guid)type.GetProperty("TenantId", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(spObject, null);
                TokenExpiryDate = (DateTime)type.GetProperty("TokenExpiryDate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spObject, null);
            }
            catch { }
        }

        //
        // Summary:
        //     Gets the app license rights.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.RightsManagement.SPAppLicenseRights
        public AppLicenseRights AppLicenseRights { get; internal set; }

        //
        // Summary:
        //     Gets the asset ID.
        //
        // Returns:
        //     System.String
        public string AssetId { get; internal set; }

        //
        // Summary:
        //     Gets the billing market.
        //
        // Returns:
        //     System.String
        public string BillingMarket { get; internal set; }

        //
        // Summary:
        //     Gets the content market.
        //
        // Returns:
        //     System.String
        public string ContentMarket { get; internal set; }

        //
        // Summary:
        //     Gets the current user count.
        //
        // Returns:
        //     System.Int32
        public Int32 CurrentUserCount { get; internal set; }

        //
        // Summary:
        //     Gets the deployment ID.
        //
        // Returns:
        //     System.Guid
        public Guid DeploymentId { get; internal set; }

        //
        // Summary:
        //     Gets the expiration date.
        //
        // Returns:
        //     System.DateTime
        public DateTime ExpirationDate { get; internal set; }

        //
        // Summary:
        //     Gets the license expired flag.
        //
        // Returns:
        //     System.Boolean
        public Boolean IsLicenseExpired { get; internal set; }

        //
        // Summary:
        //     Gets the test license flag.
        //
        // Returns:
        //     System.Boolean
        public Boolean IsTestLicense { get; internal set; }

        //
        // Summary:
        //     Gets the token expired flag.
        //
        // Returns:
        //     System.Boolean
        public Boolean IsTokenExpired { get; internal set; }

        //
        // Summary:
        //     Gets the unlimited time trial flag.
        //
        // Returns:
        //     System.Boolean
        public Boolean IsUnlimitedTimeTrial { get; internal set; }

        //
        // Summary:
        //     Gets the license acquisition date.
        //
        // Returns:
        //     System.DateTime
        public DateTime LicenseAcquisitionDate { get; internal set; }

        //
        // Summary:
        //     Gets the licensed app info.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.RightsManagement.SPLicensedAppInfo
        public LicensedAppInfo LicensedAppInfo { get; internal set; }

        //
        // Summary:
        //     Gets the license id.
        //
        // Returns:
        //     System.Guid
        public Guid LicenseId { get; internal set; }

        //
        // Summary:
        //     Gets the license type.
        //
        // Returns:
        //     AppLicenseType
        public AppLicenseType LicenseType { get; internal set; }

        //
        // Summary:
        //     Gets the license type rank.
        //
        // Returns:
        //     System.Int32
        public Int32 LicenseTypeRank { get; internal set; }

        //
        // Summary:
        //     Gets the maximum user count.
        //
        // Returns:
        //     System.Int32
        public Int32 MaxUserCount { get; internal set; }

        //
        // Summary:
        //     Gets the office marketplace license type.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.RightsManagement.SPOfficeMarketplaceLicenseType
        public OfficeMarketplaceLicenseType OmexLicenseType { get; internal set; }

        //
        // Summary:
        //     Gets the office marketplace license type rank.
        //
        // Returns:
        //     System.Int32
        public Int32 OmexLicenseTypeRank { get; internal set; }

        //
        // Summary:
        //     Gets the product ID.
        //
        // Returns:
        //     System.Guid
        public Guid ProductId { get; internal set; }

        //
        // Summary:
        //     Gets the purchaser identity.
        //
        // Returns:
        //     System.String
        public string PurchaserIdentity { get; internal set; }

        //
        // Summary:
        //     Gets the purchaser SP identity.
        //
        // Returns:
        //     System.String
        public string PurchaserSPIdentity { get; internal set; }

        //
        // Summary:
        //     Gets the RAW XML license token.
        //
        // Returns:
        //     System.String
        public string RawXMLLicenseToken { get; internal set; }

        //
        // Summary:
        //     Gets the remaining days.
        //
        // Returns:
        //     System.Int32
        public Int32 RemainingDays { get; internal set; }

        //
        // Summary:
        //     Gets the tenant id.
        //
        // Returns:
        //     System.Guid
        public Guid TenantId { get; internal set; }

        //
        // Summary:
        //     Gets the expiration date for a token.
        //
        // Returns:
        //     System.DateTime
        public DateTime TokenExpiryDate { get; internal set; }
    }
}
