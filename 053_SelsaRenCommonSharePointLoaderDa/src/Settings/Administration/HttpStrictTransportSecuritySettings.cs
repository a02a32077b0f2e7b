/*
 * Wraps HTTP Strict Transport Security settings: whether it is enabled and the max age; only this
 * assembly can construct one.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class HttpStrictTransportSecuritySettings : AutoSerializingBaseItem
    {
        internal HttpStrictTransportSecuritySettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public bool IsEnabled { get; internal set; }

        /// <summary>
        /// MaxAge is a plain int with no unit recorded here.
        /// </summary>
        public int MaxAge { get; internal set; }

        #endregion
    }
}
