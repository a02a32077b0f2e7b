/*
 * Reads one non-public flag, AllowOfficeExtensionsFromMarketplace, from the settings object by
 * reflection and exposes it as a boolean.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class OfficeExtensionSettings : BaseMetadata
    {
        #region Constructor

        public OfficeExtensionSettings(object spObject) : base(spObject)
        {
            Type settingsType = spObject.GetType();

            // A missing property or a failed read is swallowed, which leaves the flag false; a
            // null spObject still throws, because GetType runs before the try.
            try
            {
                this.AllowOfficeExtensionsFromMarketplace = Convert.ToBoolean(settingsType.GetProperty("AllowOfficeExtensionsFromMarketplace", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(spObject, null));            
            }
            catch
            {
                //Ignore exception
            }
        }

        #endregion

        #region Properties

        public bool AllowOfficeExtensionsFromMarketplace { get; internal set; }

        #endregion
    }
}
