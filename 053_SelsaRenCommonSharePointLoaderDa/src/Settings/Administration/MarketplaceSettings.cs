/*
 * Reads two non-public flags from the settings object by reflection and exposes them as booleans.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class MarketplaceSettings : BaseMetadata
    {
        #region Constructor

        public MarketplaceSettings(object spObject) : base(spObject)
        {
            // spObject must be non-null: GetType runs outside the try block, so a null argument
            // throws here instead of being swallowed.
            Type settingsType = spObject.GetType();

            // Both reads share one try block, so if reading CanPurchaseApps fails, HostSiteExist
            // is never read; any flag left unread keeps its default of false.
            try
            {
                // GetProperty returns null when no matching non-public instance property exists;
                // the GetValue call that follows then throws into the catch.
                this.CanPurchaseApps = Convert.ToBoolean(settingsType.GetProperty("CanPurchaseApps", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(spObject, null));
                this.HostSiteExist = Convert.ToBoolean(settingsType.GetProperty("HostSiteExist", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(spObject, null));                
            }
            catch
            {
                //Ignore exception
            }
        }

        #endregion

        #region Properties

        public bool CanPurchaseApps { get; internal set; }

        public bool HostSiteExist { get; internal set; }
        
        #endregion
    }
}
