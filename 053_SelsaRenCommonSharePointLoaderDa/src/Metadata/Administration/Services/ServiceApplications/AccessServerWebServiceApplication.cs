/*
 * Holds the configuration values of an Access Server web service application as integer and
 * boolean properties. The constructor only hands the wrapped object to IisWebServiceApplication
 * and sets none of these values itself.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Accounts;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class AccessServerWebServiceApplication : IisWebServiceApplication
    {
        public AccessServerWebServiceApplication( object spObject ) : base( spObject )
        {
        }

        #region Properties

        /// <summary>
        /// Setters are internal, so only code in this assembly can assign these limits; callers
        /// outside it can only read them.
        /// </summary>
        public int ApplicationLogSizeMax { get; internal set; }

        public int CacheTimeout { get; internal set; }

        public int ColumnsMax { get; internal set; }

        /// <summary>
        /// One of two boolean switches among otherwise integer limits; this constructor leaves it
        /// unassigned.
        /// </summary>
        public bool NonRemotableQueriesAllowed { get; internal set; }

        public int OrderByMax { get; internal set; }

        public bool OuterJoinsAllowed { get; internal set; }

        public int OutputCalculatedColumnsMax { get; internal set; }

        public int PrivateBytesMax { get; internal set; }

        public int RecordsInTableMax { get; internal set; }

        public int RequestDurationMax { get; internal set; }

        public int RowsMax { get; internal set; }

        public int SessionMemoryMax { get; internal set; }

        public int SessionsPerAnonymousUserMax { get; internal set; }

        public int SessionsPerUserMax { get; internal set; }

        public int SourcesMax { get; internal set; }

        public int TemplateSizeMax { get; internal set; }

        #endregion
    }
}
