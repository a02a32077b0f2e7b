/*
 * Wraps client version blocking settings and exposes their rules as a list of
 * ClientVersionBlockingRule wrappers.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class ClientVersionBlockingSettings : AutoSerializingBaseItem
    {
        public ClientVersionBlockingSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        /// <summary>
        /// This type never creates the list; it stays null until this assembly assigns it.
        /// </summary>
        public List<ClientVersionBlockingRule> ClientVersionBlockingRules { get; internal set; }
                
        #endregion
    }
}
