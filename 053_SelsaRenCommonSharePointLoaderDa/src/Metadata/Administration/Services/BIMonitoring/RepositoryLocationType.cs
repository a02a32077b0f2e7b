/*
 * Four repository location kinds with implicit values 0 to 3, SiteCollection first and default.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BIMonitoring
{
    public enum RepositoryLocationType
    {
        SiteCollection,
        Site,
        List,
        DocumentLibrary
    }
}
