/*
 * Describes one IIS web service endpoint: its main Uri and the list of Uris it listens on, both
 * assigned through internal setters.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class IisWebServiceEndpoint : PersistedBaseItem
    {
        public List<Uri> ListenUris { get; internal set; }
        public Uri Uri { get; internal set; }

        public IisWebServiceEndpoint(object spObject) : base(spObject)
        {
        }
    }
}
