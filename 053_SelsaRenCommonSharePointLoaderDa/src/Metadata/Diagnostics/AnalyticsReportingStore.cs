/*
 * Represents an analytics reporting store as metadata whose only own property is the database it
 * lives in, set by code inside this assembly.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class AnalyticsReportingStore : BaseMetadata
    {
        #region Constructor
        public AnalyticsReportingStore(object spObject) : base(spObject) { }

        #endregion
        #region properties
        public DatabaseMetadata Database { get; internal set; }
        #endregion


    }
}
