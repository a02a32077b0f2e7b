using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Documenter.SsasGenerators;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.DatasetBinding;
using SSASLoader.MetadataModels.Server.Database.DatabasePermission;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using SSASLoader.MetadataModels.Server.Database.Dimension;
using SSASLoader.MetadataModels.Server.Database.MiningStructure;
using SSASLoader.MetadataModels.Server.Role;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// Read-only view over a single analysis database's metadata. Every property forwards to the
    /// static m_databaseMetadata.
    /// </summary>
    internal class SsasDatabaseDatasource : BaseSqlServerDataSource
    {
        /// <summary>
        /// This field is static, so all instances share it. Constructing an instance with metadata
        /// replaces it for every existing instance too.
        /// </summary>
        public static DatabaseMetadata m_databaseMetadata = null;
        /// <summary>
        /// Runs once, in the static initializer, on first use of this type. An exception thrown
        /// here surfaces as TypeInitializationException on every later use.
        /// </summary>
        public static ServerMetadata m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

        /// <summary>
        /// Does not set m_databaseMetadata. The properties therefore return whatever database was
        /// set last, or throw NullReferenceException if none has been set.
        /// </summary>
        public SsasDatabaseDatasource(string connectionString) : base(connectionString)
        {

        }

        internal SsasDatabaseDatasource(DatabaseMetadata databaseMetadata, string connectionString) : base
        (connectionString)
        {
            // Overwrites the shared static. Only the most recently constructed database is visible
            // through any instance.
            m_databaseMetadata = databaseMetadata;
        }

        internal string AggregationPrefix
        {
            get { return m_databaseMetadata.AggregationPrefix; }
        }

        internal string Collation
        {
            get { return m_databaseMetadata.Collation; }
        }

        internal int CollCompatibilityLevelation
        {
            get { return m_databaseMetadata.CompatibilityLevel; }
        }

        internal DateTime CreatedTimestamp
        {
            get { return m_databaseMetadata.CreatedTimestamp; }
        }

        internal List<CubeMetadata> Cubes
        {
            get { return m_databaseMetadata.Cubes; }
        }

        internal List<DatabasePermissionMetadata> DatabasePermissions
        {
            get { return m_databaseMetadata.DatabasePermissions; }
        }

        internal List<DataSourceMetadata> DataSources
        {
            get { return m_databaseMetadata.DataSources; }
        }

        internal List<DataSourceViewMetadata> DataSourceViews
        {
            get { return m_databaseMetadata.DataSourceViews; }
        }

        internal string DbStorageLocation
        {
            get { return m_databaseMetadata.DbStorageLocation; }
        }

        internal string Description
        {
            get { return m_databaseMetadata.Description; }
        }

        internal List<DimensionMetadata> Dimensions
        {
            get { return m_databaseMetadata.Dimensions; }
        }

        internal DirectQueryModeMetadata DirectQueryMode
        {
            get { return m_databaseMetadata.DirectQueryMode; }
        }

        internal long EstimatedSize
        {
            get { return m_databaseMetadata.EstimatedSize; }
        }

        internal string Id
        {
            get { return m_databaseMetadata.Id; }
        }

        internal string ImagePath
        {
            get { return m_databaseMetadata.ImagePath; }
        }

        internal string ImageUniqueId
        {
            get { return m_databaseMetadata.ImageUniqueId; }
        }

        internal string ImageUrl
        {
            get { return m_databaseMetadata.ImageUrl; }
        }

        internal string ImageVersion
        {
            get { return m_databaseMetadata.ImageVersion; }
        }

        internal bool IsLoaded
        {
            get { return m_databaseMetadata.IsLoaded; }
        }

        internal CultureInfo Language
        {
            get { return m_databaseMetadata.Language; }
        }

        internal DateTime LastProcessed
        {
            get { return m_databaseMetadata.LastProcessed; }
        }

        internal DateTime LastSchemaUpdate
        {
            get { return m_databaseMetadata.LastSchemaUpdate; }
        }

        internal DateTime LastUpdate
        {
            get { return m_databaseMetadata.LastUpdate; }
        }

        internal string MasterDataSourceId
        {
            get { return m_databaseMetadata.MasterDataSourceId; }
        }

        internal List<MiningStructureMetadata> MiningStructures
        {
            get { return m_databaseMetadata.MiningStructures; }
        }

        internal string ModelType
        {
            get { return m_databaseMetadata.ModelType; }
        }

        internal string Name
        {
            get { return m_databaseMetadata.Name; }
        }

        internal ServerMetadata Parent
        {
            get { return m_databaseMetadata.Parent; }
        }

        internal int ProcessingPriority
        {
            get { return m_databaseMetadata.ProcessingPriority; }
        }

        internal ReadWriteModeMetadata ReadWriteMode
        {
            get { return m_databaseMetadata.ReadWriteMode; }
        }

        internal List<ServerRoleMetadata> Roles
        {
            get { return m_databaseMetadata.Roles; }
        }

        public string ScriptingLanguage
        {
            get { return m_databaseMetadata.ScriptingLanguage; }
        }

        internal AnalysisStateMetadata State
        {
            get { return m_databaseMetadata.State; }
        }

        internal StorageEngineUsedMetadata StorageEngineUsed
        {
            get { return m_databaseMetadata.StorageEngineUsed; }
        }

        /// <summary>
        /// Converted with ToString, so callers get text rather than the version object.
        /// </summary>
        internal string Version
        {
            get { return m_databaseMetadata.Version.ToString(); }
        }

        internal bool Visible
        {
            get { return m_databaseMetadata.Visible; }
        }
    }
}
