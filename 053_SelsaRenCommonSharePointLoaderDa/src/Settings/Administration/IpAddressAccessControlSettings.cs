/*
 * Wraps IP address access control settings, passing them to PersistedBaseItem, and exposes only
 * the operation mode.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class IPAddressAccessControlSettings : PersistedBaseItem
    {
        public IPAddressAccessControlSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public IPAddressAccessControlOperationMode OperationMode { get; internal set; }

        #endregion
    }
}
