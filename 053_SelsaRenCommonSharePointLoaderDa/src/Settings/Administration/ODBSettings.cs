using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    /// <summary>
    /// Holds the client version blocking settings for this area.
    /// </summary>
    public class ODBSettings : PersistedBaseItem
    {
        public ODBSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public ClientVersionBlockingSettings ClientVersionBlockingSettings { get; internal set; }

        #endregion
    }
}
