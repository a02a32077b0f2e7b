/*
 * Gives document generators typed, read-only access to one analysis database's metadata by passing
 * each property straight through to the metadata object. The internal constructor does two things
 * with the metadata: it keeps a per-instance copy of the reference that the properties read, and
 * it writes the shared static that generators read without an instance, so the last construction
 * wins there. A second static holds server metadata, fetched once when the type is first touched.
 * The public constructor stores no metadata.
 */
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
    /// instance's own m_metadata.
    /// </summary>
    internal class SsasDatabaseDatasource : BaseSqlServerDataSource
    {
        /// <summary>
        /// This field is static, so all instances share it: it holds the most recently constructed
        /// database, for the generators that read it without an instance.
        /// </summary>
        public static DatabaseMetadata m_databaseMetadata = null;
        /// <summary>
        /// Set only by the internal constructor; it is the one source every property below reads,
        /// independent of later writes to the static field.
        /// </summary>
        private readonly DatabaseMetadata m_metadata;
        /// <summary>
        /// Static initializer: runs once, the first time the type is used, so the server metadata
        /// is fetched before any instance exists; an exception thrown here reaches callers as a
        /// TypeInitializationException.
        /// </summary>
        public static ServerMetadata m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

        /// <summary>
        /// Sets no metadata, so the properties throw NullReferenceException.
        /// </summary>
        public SsasDatabaseDatasource(string connectionString) : base(connectionString)
        {

        }

        /// <summary>
        /// Passes the connection string to the base class and keeps the database metadata both per
        /// instance and in the shared static.
        /// </summary>
        internal SsasDatabaseDatasource(DatabaseMetadata databaseMetadata, string connectionString) : base
        (connectionString)
        {
            // Overwrites the shared static; this instance keeps its own database in m_metadata.
            m_databaseMetadata = databaseMetadata;
            m_metadata = databaseMetadata;
        }

        internal string AggregationPrefix
        {
            get { return m_metadata.AggregationPrefix; }
        }

        internal string Collation
        {
            get { return m_metadata.Collation; }
        }

        /// <summary>
        /// Returns the database's CompatibilityLevel under this property name.
        /// </summary>
        internal int CollCompatibilityLevelation
        {
            get { return m_metadata.CompatibilityLevel; }
        }

        internal DateTime CreatedTimestamp
        {
            get { return m_metadata.CreatedTimestamp; }
        }

        /// <summary>
        /// Cubes as held by the database metadata; the same pattern applies to the other list
        /// properties below.
        /// </summary>
        internal List<CubeMetadata> Cubes
        {
            get { return m_metadata.Cubes; }
        }

        internal List<DatabasePermissionMetadata> DatabasePermissions
        {
            get { return m_metadata.DatabasePermissions; }
        }

        internal List<DataSourceMetadata> DataSources
        {
            get { return m_metadata.DataSources; }
        }

        internal List<DataSourceViewMetadata> DataSourceViews
        {
            get { return m_metadata.DataSourceViews; }
        }

        internal string DbStorageLocation
        {
            get { return m_metadata.DbStorageLocation; }
        }

        internal string Description
        {
            get { return m_metadata.Description; }
        }

        internal List<DimensionMetadata> Dimensions
        {
            get { return m_metadata.Dimensions; }
        }

        internal DirectQueryModeMetadata DirectQueryMode
        {
            get { return m_metadata.DirectQueryMode; }
        }

        internal long EstimatedSize
        {
            get { return m_metadata.EstimatedSize; }
        }

        internal string Id
        {
            get { return m_metadata.Id; }
        }

        internal string ImagePath
        {
            get { return m_metadata.ImagePath; }
        }

        internal string ImageUniqueId
        {
            get { return m_metadata.ImageUniqueId; }
        }

        internal string ImageUrl
        {
            get { return m_metadata.ImageUrl; }
        }

        internal string ImageVersion
        {
            get { return m_metadata.ImageVersion; }
        }

        internal bool IsLoaded
        {
            get { return m_metadata.IsLoaded; }
        }

        internal CultureInfo Language
        {
            get { return m_metadata.Language; }
        }

        internal DateTime LastProcessed
        {
            get { return m_metadata.LastProcessed; }
        }

        internal DateTime LastSchemaUpdate
        {
            get { return m_metadata.LastSchemaUpdate; }
        }

        internal DateTime LastUpdate
        {
            get { return m_metadata.LastUpdate; }
        }

        internal string MasterDataSourceId
        {
            get { return m_metadata.MasterDataSourceId; }
        }

        internal List<MiningStructureMetadata> MiningStructures
        {
            get { return m_metadata.MiningStructures; }
        }

        internal string ModelType
        {
            get { return m_metadata.ModelType; }
        }

        internal string Name
        {
            get { return m_metadata.Name; }
        }

        /// <summary>
        /// The server the database metadata points to, which can differ from the static
        /// m_serverMetadata fetched at type load.
        /// </summary>
        internal ServerMetadata Parent
        {
            get { return m_metadata.Parent; }
        }

        internal int ProcessingPriority
        {
            get { return m_metadata.ProcessingPriority; }
        }

        internal ReadWriteModeMetadata ReadWriteMode
        {
            get { return m_metadata.ReadWriteMode; }
        }

        internal List<ServerRoleMetadata> Roles
        {
            get { return m_metadata.Roles; }
        }

        public string ScriptingLanguage
        {
            get { return m_metadata.ScriptingLanguage; }
        }

        internal AnalysisStateMetadata State
        {
            get { return m_metadata.State; }
        }

        internal StorageEngineUsedMetadata StorageEngineUsed
        {
            get { return m_metadata.StorageEngineUsed; }
        }

        /// <summary>
        /// Converts the version to text with ToString; every other property returns its value
        /// unchanged.
        /// </summary>
        internal string Version
        {
            get { return m_metadata.Version.ToString(); }
        }

        internal bool Visible
        {
            get { return m_metadata.Visible; }
        }
    }
}
