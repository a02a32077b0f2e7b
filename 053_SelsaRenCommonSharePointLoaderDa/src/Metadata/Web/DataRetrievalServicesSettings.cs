/*
 * Metadata for a web's data retrieval service settings, keeping the names of its enabled OLE DB
 * providers.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web
{
    public class DataRetrievalServicesSettings : BaseMetadata
    {
        public DataRetrievalServicesSettings(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// The constructor leaves this unset, so it stays null until assigned inside this assembly.
        /// </summary>
        public List<string> EnabledOleDbProviders { get; internal set; }

    }
}
