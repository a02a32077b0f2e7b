/*
 * Wraps a safe data provider entry, copying description, provider ID and provider type by
 * reflection from public or non-public instance properties. The first failure is logged and stops
 * the copy, keeping values already set.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public class SafeDataProvider : BaseMetadata
    {
        #region Properties

        public string Description { get; internal set; }
        public string ProviderId { get; internal set; }
        public DataProviderType ProviderType { get; internal set; }

        #endregion

        #region Constructor

        public SafeDataProvider(object spObject) : base(spObject)
        {
            Type metadataType = spObject.GetType();

            try
            {
                this.Description = (string)metadataType.GetProperty("Description", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.ProviderId = (string)metadataType.GetProperty("ProviderId", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // The source value is turned into text and parsed into the local DataProviderType,
                // ignoring case, so matching depends on names rather than numbers. A null value or
                // unknown name throws and is logged.
                this.ProviderType = (DataProviderType)Enum.Parse(typeof(DataProviderType), metadataType.GetProperty("ProviderType", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null).ToString(), true);
            }
            catch (Exception ex)
            {
                Logger.Info("Failed get properties for SafeDataProvider");
                Logger.Exception(ex);
            }
        }

        #endregion
    }
}
