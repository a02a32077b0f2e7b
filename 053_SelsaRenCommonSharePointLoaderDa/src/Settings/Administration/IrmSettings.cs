/*
 * Wraps information rights management settings and exposes switches for add-ins, RMS, Active
 * Directory use, subscription scope settings and OAuth, the RMS certificate server, and the
 * IrmChanges value as a uint.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class IrmSettings : AutoSerializingBaseItem
    {
        public IrmSettings(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Every property here has a public setter, so callers outside this assembly can change
        /// them.
        /// </summary>
        public bool IrmAddinsEnabled { get; set; }

        public uint IrmChanges { get; set; }

        public string IrmRMSCertServer { get; set; }

        public bool IrmRMSEnabled { get; set; }

        public bool IrmRMSUseAD { get; set; }

        public bool IrmSubscriptionScopeSettingsEnabled { get; set; }

        public bool IrmUseOauth { get; set; }
    }
}
