/*
 * Plain data holder for one data source of an Analysis Services database: its connection string
 * and connection-string security, impersonation for processing and for queries, isolation,
 * provider, connection limit and timeout, plus links to the owning database and server.
 * DatabaseMetadata fills lists of it either through AutoMapper or field by field from a tabular
 * model.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using SSASLoader.MetadataModels.Server.Database.DataSource.ImpersonationInfo;
using SelsaRen.Common.Shared.Extensions;
using SSASLoader.MetadataEnums;
using Microsoft.AnalysisServices.Tabular;

namespace SSASLoader.MetadataModels.Server.Database.DataSource
{
    public class DataSourceMetadata : MetadataBase
    {
        public List<AnnotationMetadata> Annotations { get; set; }

        public string ConnectionString { get; set; }

        public ConnectionStringSecurityMetadata ConnectionStringSecurity { get; set; }

        public ImpersonationInfoMetadata ImpersonationInfo { get; set; }

        public DataSourceIsolationMetadata Isolation { get; set; }

        public string ManagedProvider { get; set; }

        public int MaxActiveConnections { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Owning database; the tabular mapping in DatabaseMetadata sets this to the
        /// DatabaseMetadata that built the item.
        /// </summary>
        public DatabaseMetadata Parent { get; set; }

        public ServerMetadata ParentServer { get; set; }

        public string QueryHints { get; set; }

        public ImpersonationInfoMetadata QueryImpersonationInfo { get; set; }

        public TimeSpan Timeout { get; set; }
    }
}
