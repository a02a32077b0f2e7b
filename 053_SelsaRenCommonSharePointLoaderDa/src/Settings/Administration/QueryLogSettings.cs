/*
 * Extends LinksStoreSettingsBase with one switch for query logging; everything else comes from the
 * base type.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class QueryLogSettings : LinksStoreSettingsBase
    {
        public QueryLogSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public bool QLogEnabled { get; internal set; }
        

        #endregion
    }
}
