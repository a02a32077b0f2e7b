using SelsaRen.Common.Shared;
using System;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps
{
    /// <summary>
    /// Class that represents data abaout an app that is monitored from the appcatalog
    /// </summary>
    public class MonitoredAppData : BaseMetadata
    {
        /// <summary>
        /// Property that represents App Id in AppCatalog
        /// </summary>
        public Guid AppId { get; internal set; }

        /// <summary>
        /// Property that represents marketplace asset id for the app
        /// </summary>
        public string AssetId { get; internal set; }

        /// <summary>
        /// Property that represents number of app entitlements purchased
        /// </summary>
        public int EntitlementsPurchased { get; internal set; }

        /// <summary>
        /// Property that represents number of app entitlements used
        /// </summary>
        public int EntitlementsUsed { get; internal set; }

        /// <summary>
        /// Property that represents app install count
        /// </summary>
        public int InstallCount { get; internal set; }

        /// <summary>
        /// Property that represents list item Id hosting the app metadata
        /// </summary>
        public int ListItemId { get; internal set; }

        /// <summary>
        /// Property that represents store market
        /// </summary>
        public string Market { get; internal set; }
        
        /// <summary>
        /// Property that represents app name
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Property that represnts runtime errors
        /// </summary>
        public int RuntimeErrorCount { get; internal set; }

        /// <summary>
        /// Property that represents monitored app source
        /// </summary>
        public MonitoredAppSource Source { get; internal set; }

        /// <summary>
        /// Property that rersents app status
        /// </summary>
        public string Status { get; internal set; }

        /// <summary>
        /// Constructs a Data class for Monitored App Data with additional data based on the type
        /// </summary>
        /// <param name="spObject">Object that represents additional data for monitored object</param>
        public MonitoredAppData(object spObject) : base(spObject) 
        {
            Type type = spObject.GetType();

            try
            {
                AppId = (Guid)type.GetProperty("AppId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                AssetId =(string)type.GetProperty("AssetId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                EntitlementsPurchased = (int)type.GetProperty("EntitlementsPurchased", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                EntitlementsUsed = (int)type.GetProperty("EntitlementsUsed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                InstallCount = (int)type.GetProperty("InstallCount", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                ListItemId = (int)type.GetProperty("ListItemId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                Market = (string)type.GetProperty("Market", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                Name = (string)type.GetProperty("Name", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                RuntimeErrorCount = (int)type.GetProperty("RuntimeErrorCount", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
                Source = (MonitoredAppSource)Enum.Parse(typeof(MonitoredAppSource), 
                                                        type.GetProperty("Source", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject).ToString(),
                                                        true);
                Status = (string)type.GetProperty("Status", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);
            }
	        catch 
	        { }
        }
    }
}
