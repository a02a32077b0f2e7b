/*
 * Describes data retrieval settings: whether the provider and data source controls are enabled,
 * whether updates are allowed, the maximum response size, the request timeout, and a list of OLE
 * DB provider names.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.WebApplication
{
    public class DataRetrievalProvider : AutoSerializingBaseItem
    {
        internal DataRetrievalProvider(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public bool DataSourceControlEnabled
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public bool Enabled
        {
            get;
            internal set;
        }

        /// <summary>
        /// Held as an int with no unit conversion here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public int MaximumResponseSize
        {
            get;
            internal set;
        }

        /// <summary>
        /// Names held as strings; null until a list is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<string> OleDbProviders
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int RequestTimeout
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public bool UpdateAllowed
        {
            get;
            internal set;
        }
    }
}
