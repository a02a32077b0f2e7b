/*
 * Turns an offline SQL Server data source into the metadata interface that the scripting layer
 * reads, handing out each kind of catalog object as a DbDataReader. TryConnect creates the source
 * through the abstract CreateDataSource and validates it. It then copies the source's name,
 * version, collation and identity into one shared DbDescription and wraps the source in a SysViews
 * object that carries the decryption flags. FillDataTables then asks SysViews for one reader per
 * catalog view, and the server version stored in the description decides which readers get built.
 * The properties return those readers, while several identity and capability properties return
 * fixed values instead of data from the source.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;

using DbDataReader = System.Data.Common.DbDataReader;
using SelsaRen.Common.Scripting.Types;
using System.Globalization;

namespace SelsaRen.Common.OfflineMetadata
{
    public abstract partial class OfflineMetadataSource<TDataSource> : IMetadataSource, IDisposable where TDataSource : SelsaRen.Engine.IOfflineDataSource
    {
        /// <summary>
        /// Stays unset until TryConnect succeeds and goes back to default when a connection attempt
        /// fails. A set value therefore means the source passed CheckDataSource, and TryConnect
        /// also treats it as the "already connected" marker.
        /// </summary>
        private TDataSource m_dataSource;
        /// <summary>
        /// The single description for the lifetime of this object. The constructor,
        /// UpdateDbDescriptionInfo and FillDataTables (through IsCDCEnabled) change it in place.
        /// Description returns this same reference, so a caller who holds it sees every later
        /// update.
        /// </summary>
        private readonly DbDescription m_dbDescription = new DbDescription();
        /// <summary>
        /// Created only in TryConnect, after validation. FillDataTables uses it without a null
        /// check, so TryConnect must have succeeded first.
        /// </summary>
        private SysViews<TDataSource> m_sysViews = null;
        private IScriptFormatProvider m_formatProvider;
        /// <summary>
        /// The decryption flags live here as well as on SysViews because a caller can set them
        /// before SysViews exists. TryConnect copies them onto each new SysViews.
        /// </summary>
        private bool m_decryptBodies = false;
        private bool m_decryptBodies2005 = false;

        /// <summary>
        /// Raised by CheckCancel, which invokes it only when at least one handler is attached.
        /// </summary>
        public event OnCheckCancel OnCheckCancel;

        /// <summary>
        /// FillDataTables assigns each reader field below from the matching SysViews view, and a
        /// property returns it. A field for a feature that the current server level does not reach
        /// keeps null or whatever value it held before.
        /// </summary>
        private DbDataReader m_objects;
        private DbDataReader m_objectsMetadata;
        private DbDataReader m_users;
        private DbDataReader m_types;
        private DbDataReader m_files;
        private DbDataReader m_filegroups;
        private DbDataReader m_tables;
        private DbDataReader m_views;
        private DbDataReader m_tablesColumns;
        private DbDataReader m_triggers;
        private DbDataReader m_statistics;
        private DbDataReader m_permissions;
        private DbDataReader m_subObjects;
        private DbDataReader m_extendedProperties;

        /// <summary>
        /// m_encryptedObjectsBodies comes from a dedicated view only at level 80. At level 90 and
        /// above it is a reader over a newly created SimpleDataTable.
        /// </summary>
        private DbDataReader m_objectsBodies;
        private DbDataReader m_encryptedObjectsBodies;
        private DbDataReader m_encryptedObjects;

        private DbDataReader m_roleMembers;

        private DbDataReader m_parameters;
        private DbDataReader m_checkConstraints;
        private DbDataReader m_defaultConstraints;

        private DbDataReader m_indexes;
        private DbDataReader m_indexesKeys;
        private DbDataReader m_references;

        private DbDataReader m_schemas;
        private DbDataReader m_assemblies;
        private DbDataReader m_assembliesFiles;
        private DbDataReader m_xmlSchemaCollections;
        private DbDataReader m_synonyms;
        private DbDataReader m_fulltextCatalogs;
        private DbDataReader m_partitionFunctions;
        private DbDataReader m_partitionFunctionsValues;
        private DbDataReader m_ddlTriggers;
        private DbDataReader m_messageTypes;
        private DbDataReader m_credentials;
        private DbDataReader m_contracts;
        private DbDataReader m_contractsMessageUsages;
        private DbDataReader m_eventNotifications;
        private DbDataReader m_eventTypesForNotifications;
        private DbDataReader m_services;
        private DbDataReader m_servicesContractUsages;
        private DbDataReader m_remoteServiceBindings;
        private DbDataReader m_certificates;
        private DbDataReader m_asymmetricKeys;
        private DbDataReader m_symmetricKeys;
        private DbDataReader m_queues;
        private DbDataReader m_routes;
        private DbDataReader m_dataSpaces;
        private DbDataReader m_partitionsSchemas;

        private DbDataReader m_numberedProcedures;
        private DbDataReader m_xmlIndexes;
        private DbDataReader m_fulltextIndexes;
        private DbDataReader m_fulltextIndexesColumns;
        private DbDataReader m_partitionColumns;
        private DbDataReader m_foreignKeysColumns;
        private DbDataReader m_assemblyModules;
        private DbDataReader m_triggerEvents;

        /// <summary>
        /// The fields from here on are filled only by the branches of FillDataTables that check for
        /// level 100, 110, 120 or 130. At level 80 none of those branches run.
        /// </summary>
        private DbDataReader m_partitions;
        private DbDataReader m_functionOrderColumns;
        private DbDataReader m_fulltextStopList;
        private DbDataReader m_fulltextStopwords;
        private DbDataReader m_cdctables;
        private DbDataReader m_cdccolumns;
        private DbDataReader m_searchPropertyList;
        private DbDataReader m_searchProperties;
        private DbDataReader m_sequences;

        private DbDataReader m_fileTablesList;
        private DbDataReader m_memoryOptimizedTablesList;

        private DbDataReader m_externalDataSources;
        private DbDataReader m_externalFileFormats;
        private DbDataReader m_externalTables;

        private DbDataReader m_securityPolicies;
        private DbDataReader m_securityPolicyPredicates;

        private DbDataReader m_externalResourcePools;
        private DbDataReader m_externalResourcePoolAffinities;

        private DbDataReader m_databaseScopedCredentials;

        private DbDataReader m_xmlIndexNamespaces;
        private DbDataReader m_xmlIndexPaths;
        /// <summary>
        /// Supplies the concrete offline data source and is called once per connection attempt in
        /// TryConnect. If it throws, TryConnect clears its state and rethrows the exception.
        /// CheckDataSource rejects a null result with NotSupportedException.
        /// </summary>
        protected abstract TDataSource CreateDataSource();

        protected OfflineMetadataSource()
        {
            // Starting values for the description before any connection. UpdateDbDescriptionInfo
            // overwrites Name, Version, ServerVersion, Collation, IsCaseInsensitive, DateCreated
            // and Id. ServerName, Owner, ServerCaseSensitivity and the remaining settings keep
            // these values. IsCaseInsensitive starts as true, which matches what IsCaseInsensitive
            // computes for this collation name, since "_CI" appears after any "_CS" or "_BIN".
            m_dbDescription.Id = 1;
            m_dbDescription.Collation = "Latin1_General_CI_AS_KS_WS";
            m_dbDescription.DateCreated = DateTime.Now;
            m_dbDescription.IsCaseInsensitive = true;
            m_dbDescription.Name = "DefaultDb";
            m_dbDescription.Owner = "dbo";
            m_dbDescription.ServerCaseSensitivity = "MIXED";
            m_dbDescription.ServerName = "DefaultServer";
            m_dbDescription.Version = 90;
            m_dbDescription.ServerVersion = 90;
            m_dbDescription.Containment = "None";
            m_dbDescription.DefaultLanguage = "";
            m_dbDescription.DefaultFulltextLanguage = "";
            m_dbDescription.IsTransformNoiseWordsOn = false;
            m_dbDescription.IsNestedTriggersOn = false;
            m_dbDescription.TwoDigitYearCutoff = 0;
            m_dbDescription.IsChangeTracking = false;
            m_dbDescription.IsFulltextSearch = true;
            m_dbDescription.IsAutoCleanupOn = 0;
            m_dbDescription.RetentionPeriod = 0;
            m_dbDescription.RetentionPeriodUnits = 0;
        }

        /// <summary>
        /// Checks the event for attached handlers before invoking it, so raising it with no
        /// subscribers never throws.
        /// </summary>
        private void CheckCancel()
        {
            if (OnCheckCancel != null)
            {
                OnCheckCancel();
            }
        }

        #region IMetadataSource members

        /// <summary>
        /// Calling this again after a success returns true at once and recreates nothing. An
        /// exception from creating the source, validating it, updating the description or
        /// constructing SysViews clears both m_dataSource and m_sysViews and is then rethrown. The
        /// object stays disconnected, and the next call starts again from CreateDataSource. The
        /// method never returns false; it reports failure only by throwing.
        /// </summary>
        public bool TryConnect()
        {
            if (m_dataSource != null)
            {
                return true;
            }

            try
            {
                m_dataSource = CreateDataSource();

                // Validation has to come before UpdateDbDescriptionInfo. A null source, a Sql7 or
                // Unknown version, or a source with no tables throws here and leaves the
                // description unchanged, so the version switch never sees those values.
                CheckDataSource();
                UpdateDbDescriptionInfo();

                m_sysViews = new SysViews<TDataSource>(m_dataSource);
                // Decryption flags set on this object before connecting are pushed into the new
                // SysViews here. From then on, the UseDecrypt setters forward each change
                // directly.
                m_sysViews.UseDecry = m_decryptBodies;
                m_sysViews.UseDecry2005 = m_decryptBodies2005;
            }
            catch
            {
                // Only the source and SysViews are reset here. If a failure happens after
                // UpdateDbDescriptionInfo has run, the values it wrote stay in the description.
                m_dataSource = default(TDataSource);
                m_sysViews = null;
                throw;
            }

            return true;
        }

        /// <summary>
        /// Copies the identity of the connected source into the shared description. It does nothing
        /// when no source is set, though TryConnect calls it only after CheckDataSource has
        /// confirmed that one is.
        /// </summary>
        private void UpdateDbDescriptionInfo()
        {
            if (m_dataSource != null)
            {
                m_dbDescription.Name = m_dataSource.Name;
                // Maps the engine's version enum to the numeric level that FillDataTables tests.
                // Sql2008 and Sql2008R2 both map to 100. A version with no case here leaves
                // Version unchanged, which is 90 from the constructor on a first connection.
                // Example: Sql2014 gives 120, so FillDataTables builds the 90, 100, 110 and 120
                // groups but not the 130 group.
                switch (m_dataSource.Version)
                {
                    case SelsaRen.Engine.SqlServerVersion.Sql2000: m_dbDescription.Version = 80; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2005: m_dbDescription.Version = 90; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2008: m_dbDescription.Version = 100; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2008R2: m_dbDescription.Version = 100; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2012: m_dbDescription.Version = 110; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2014: m_dbDescription.Version = 120; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2016: m_dbDescription.Version = 130; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2017: m_dbDescription.Version = 140; break;
                    case SelsaRen.Engine.SqlServerVersion.Sql2019: m_dbDescription.Version = 150; break;
                }
                // ServerVersion is set equal to Version every time. FillDataTables branches on
                // Description.ServerVersion, so this copy is what makes the mapped level take
                // effect.
                m_dbDescription.ServerVersion = m_dbDescription.Version;
                // The source's collation value goes through its SystemProperties to become a
                // collation name, and that name then decides IsCaseInsensitive.
                m_dbDescription.Collation = m_dataSource.SystemProperties.GetCollationName(m_dataSource.Collation);
                m_dbDescription.IsCaseInsensitive = IsCaseInsensitive(m_dbDescription.Collation);
                m_dbDescription.DateCreated = m_dataSource.DateCreated;
                // The source's Id is cast to int to fit the description's Id field.
                m_dbDescription.Id = (int)m_dataSource.Id;
            }
        }

        /// <summary>
        /// Reads case sensitivity from the last "_ci", "_cs" and "_bin" markers in the name,
        /// ignoring letter case. A null or empty name gives false. Examples: for
        /// "Latin1_General_CI_AS", "_ci" is at index 14 and the other two markers are absent (-1),
        /// so the result is true. "Latin1_General_CS_AS" and "Latin1_General_BIN" have no "_ci", so
        /// both give false.
        /// </summary>
        private static bool IsCaseInsensitive(string collationName)
        {
            if (string.IsNullOrEmpty(collationName))
            {
                return false;
            }

            int indexBin = collationName.LastIndexOf("_bin", StringComparison.OrdinalIgnoreCase);
            int indexCi = collationName.LastIndexOf("_ci", StringComparison.OrdinalIgnoreCase);
            int indexCs = collationName.LastIndexOf("_cs", StringComparison.OrdinalIgnoreCase);

            // An absent marker yields -1, so any "_ci" that is found beats it. When several
            // markers appear, the one latest in the name wins: "_ci" must come after both "_bin"
            // and "_cs".
            return indexCi != -1 && indexCi > indexBin && indexCi > indexCs;
        }

        /// <summary>
        /// Each rejection throws NotSupportedException with a message taken from the resources: for
        /// a null source, for an unsupported version and for a source without tables.
        /// </summary>
        private void CheckDataSource()
        {
            if (m_dataSource == null)
            {
                throw new NotSupportedException(SelsaRen.Common.OfflineMetadata.Properties.Resources.InvalidDataSource);
            }

            // Sql70 and unknown versions are refused before any reader is built. The version is
            // added to the message with the invariant culture.
            if (m_dataSource.Version == SelsaRen.Engine.SqlServerVersion.Sql7 || m_dataSource.Version == SelsaRen.Engine.SqlServerVersion.Unknown)
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "{0} ({1})",
                                                                SelsaRen.Common.OfflineMetadata.Properties.Resources.BackupVersionNotSupported, m_dataSource.Version));
            }

            // A source with an empty TablesCollection counts as one whose data cannot be loaded.
            // The reason text fills the resource format string, using the invariant culture.
            if (m_dataSource.TablesCollection.Count == 0)
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                                                                Common.OfflineMetadata.Properties.Resources.CantLoadDataFromDataSource, "it holds no tables"));
            }
        }

        /// <summary>
        /// Rebuilds every reader reference from SysViews and overwrites the references from any
        /// earlier call. It needs m_sysViews, so TryConnect must have succeeded first. The 25
        /// readers at the top are built at every level. The further groups depend on
        /// Description.ServerVersion: exactly 80 adds the encrypted bodies view, and 90, 100, 110,
        /// 120 and 130 each add their own group. Each later check is an independent "at least"
        /// test.
        /// </summary>
        public void FillDataTables()
        {

            m_checkConstraints = m_sysViews.CheckConstraints.GetReader();
            m_defaultConstraints = m_sysViews.DefaultConstraints.GetReader();
            m_indexes = m_sysViews.Indexes.GetReader();
            m_indexesKeys = m_sysViews.IndexKeys.GetReader();
            m_filegroups = m_sysViews.FileGroups.GetReader();
            m_fulltextCatalogs = m_sysViews.FulltextCatalogs.GetReader();
            m_fulltextIndexes = m_sysViews.FulltextIndexes.GetReader();
            m_fulltextIndexesColumns = m_sysViews.FulltextIndexColumns.GetReader();
            m_extendedProperties = m_sysViews.ExtendedProperties.GetReader();
            m_objects = m_sysViews.Objects.GetReader();
            m_objectsMetadata = m_sysViews.ObjectsMetadata.GetReader();
            m_objectsBodies = m_sysViews.Bodies.GetReader();
            m_encryptedObjects = m_sysViews.EncryptedObjects.GetReader();
            m_parameters = m_sysViews.Parameters.GetReader();
            m_permissions = m_sysViews.Permissions.GetReader();
            m_references = m_sysViews.ForeignKeys.GetReader();
            m_roleMembers = m_sysViews.RoleMembers.GetReader();
            m_statistics = m_sysViews.Statistics.GetReader();
            m_subObjects = m_sysViews.SubObjects.GetReader();
            m_tables = m_sysViews.Tables.GetReader();
            m_tablesColumns = m_sysViews.TableColumns.GetReader();
            m_triggers = m_sysViews.Triggers.GetReader();
            m_types = m_sysViews.Types.GetReader();
            m_users = m_sysViews.Users.GetReader();
            m_views = m_sysViews.Views.GetReader();
            // Level 80 takes the encrypted bodies from their own view and skips the whole 90
            // group. The assemblies, schemas, service broker and key fields then keep the values
            // they already held, which is null on a first fill.
            if (Description.ServerVersion == 80)
            {
                m_encryptedObjectsBodies = m_sysViews.BodiesEncrypted.GetReader();
            }
            else
                if (Description.ServerVersion >= 90)
                {
                    m_assemblies = m_sysViews.Assemblies.GetReader();
                    m_assembliesFiles = m_sysViews.AssemblyFiles.GetReader();
                    m_assemblyModules = m_sysViews.AssemblyModules.GetReader();
                    m_asymmetricKeys = m_sysViews.AsymmetricKeys.GetReader();
                    m_certificates = m_sysViews.Certificates.GetReader();
                    m_contracts = m_sysViews.Contracts.GetReader();
                    m_contractsMessageUsages = m_sysViews.ContractMessageUsages.GetReader();
                    m_credentials = m_sysViews.Credentials.GetReader();
                    m_dataSpaces = m_sysViews.DataSpaces.GetReader();
                    m_ddlTriggers = m_sysViews.DdlTriggers.GetReader();
                    // At level 90 and above, this field is never null after a fill. It wraps a
                    // newly created SimpleDataTable rather than a SysViews view.
                    m_encryptedObjectsBodies = new SimpleDataTableReader(new Common.Scripting.Types.SimpleDataTable());
                    m_eventNotifications = m_sysViews.EventNotifications.GetReader();
                    m_eventTypesForNotifications = m_sysViews.EventTypesForNotifications.GetReader();
                    m_foreignKeysColumns = m_sysViews.ForeignKeyColumns.GetReader();
                    m_messageTypes = m_sysViews.MessageTypes.GetReader();
                    m_numberedProcedures = m_sysViews.NumberedProcedures.GetReader();
                    m_partitionColumns = m_sysViews.PartitionColumns.GetReader();
                    m_partitionFunctions = m_sysViews.PartitionFunctions.GetReader();
                    m_partitionFunctionsValues = m_sysViews.PartitionFunctionsValues.GetReader();
                    m_partitionsSchemas = m_sysViews.PartitionSchemas.GetReader();
                    m_queues = m_sysViews.Queues.GetReader();
                    m_remoteServiceBindings = m_sysViews.RemoteServiceBindings.GetReader();
                    m_routes = m_sysViews.Routes.GetReader();
                    m_schemas = m_sysViews.Schemas.GetReader();
                    m_services = m_sysViews.Services.GetReader();
                    m_servicesContractUsages = m_sysViews.ServiceContractUsages.GetReader();
                    m_symmetricKeys = m_sysViews.SymmetricKeys.GetReader();
                    m_synonyms = m_sysViews.Synonyms.GetReader();
                    m_triggerEvents = m_sysViews.TriggerEvents.GetReader();
                    m_xmlIndexes = m_sysViews.XmlIndexes.GetReader();
                    m_xmlSchemaCollections = m_sysViews.XmlSchemaCollections.GetReader();
                    // The 90 branch clears these 100- and 110-level fields. The branches below
                    // refill them when the level is high enough, so at exactly level 90 they are
                    // null after the call.
                    m_partitions = null;
                    m_functionOrderColumns = null;
                    m_fulltextStopList = null;
                    m_fulltextStopwords = null;
                    m_cdctables = null;
                    m_cdccolumns = null;
                    m_searchProperties = null;
                    m_searchPropertyList = null;
                }

            // The level checks add up. For example, level 130 runs the 90, 100, 110, 120 and 130
            // branches in that order, while level 100 runs only the 90 and 100 branches.
            if (Description.ServerVersion >= 100)
            {
                m_partitions = m_sysViews.Partitions.GetReader();
                m_functionOrderColumns = m_sysViews.FunctionOrderColumns.GetReader();
                m_fulltextStopList = m_sysViews.FulltextStopList.GetReader();
                m_fulltextStopwords = m_sysViews.FulltextStopwords.GetReader();
                // Writes the CDC state into the shared description, so IsCDCEnabled reflects the
                // most recent fill. Each CDC reader is built only if CDC is on and SysViews offers
                // that view. Otherwise m_cdctables and m_cdccolumns keep the null set in the 90
                // branch.
                m_dbDescription.IsCDCEnabled = m_sysViews.IsEnableCdc;
                if (m_dbDescription.IsCDCEnabled)
                {
                    if (m_sysViews.CDCTables != null)
                    {
                        m_cdctables = m_sysViews.CDCTables.GetReader();
                    }
                    if (m_sysViews.CDCColumns != null)
                    {
                        m_cdccolumns = m_sysViews.CDCColumns.GetReader();
                    }
                }
            }

            // Sequences and file tables are assigned only here. Below level 110, no branch resets
            // them, so they keep any earlier value.
            if (Description.ServerVersion >= 110)
            {
                m_searchProperties = m_sysViews.SearchProperties.GetReader();
                m_searchPropertyList = m_sysViews.SearchPropertyList.GetReader();
                m_sequences = m_sysViews.Sequences.GetReader();
                m_fileTablesList = m_sysViews.FileTablesList.GetReader();
            }

            if (Description.ServerVersion >= 120)
            {
                m_memoryOptimizedTablesList = m_sysViews.MemoryOptimizedTablesList.GetReader();
            }

            // Every 130-level field is set only in this branch and is exposed by a read-only
            // property, so a fill below 130 leaves them as they were.
            if (Description.ServerVersion >= 130)
            {
                m_externalDataSources = m_sysViews.ExternalDataSources.GetReader();
                m_externalFileFormats = m_sysViews.ExternalFileFormats.GetReader();
                m_externalTables = m_sysViews.ExternalTables.GetReader();
                m_securityPolicies = m_sysViews.SecurityPolicies.GetReader();
                m_securityPolicyPredicates = m_sysViews.SecurityPolicyPredicates.GetReader();
                m_externalResourcePools = m_sysViews.ExternalResourcePools.GetReader();
                m_externalResourcePoolAffinities = m_sysViews.ExternalResourcePoolAffinities.GetReader();
                m_databaseScopedCredentials = m_sysViews.DatabaseScopedCredentials.GetReader();
                m_xmlIndexNamespaces = m_sysViews.XmlIndexNamespaces.GetReader();
                m_xmlIndexPaths = m_sysViews.XmlIndexPaths.GetReader();
            }
        }

        /// <summary>
        /// Calls FillDataTables with no connection check. It therefore needs a prior successful
        /// TryConnect, because FillDataTables reads m_sysViews directly.
        /// </summary>
        public void FillObjectsList()
        {
            FillDataTables();
        }

        /// <summary>
        /// Does nothing when no SysViews exists, that is, before a successful TryConnect or after a
        /// failed one. Otherwise it rebuilds every reader and replaces the ones an earlier
        /// FillObjectsList produced.
        /// </summary>
        public void FillMetadata()
        {
            if (m_sysViews != null)
            {
                FillDataTables();
            }
        }

        /// <summary>
        /// A constant, independent of the data source.
        /// </summary>
        public bool IsOffline
        {
            get { return false; }
        }

        /// <summary>
        /// Reader getters return the field as FillDataTables or a setter last left it. Before any
        /// fill they return null.
        /// </summary>
        public DbDataReader Objects
        {
            get
            {
                return m_objects;
            }
        }

        public DbDataReader ObjectsMetadata
        {
            get
            {
                return m_objectsMetadata;
            }
        }

        /// <summary>
        /// The read/write properties let a caller substitute a reader. The next FillDataTables call
        /// overwrites that substitute for every view its version branches build.
        /// </summary>
        public DbDataReader PartitionsSchemas
        {
            get { return m_partitionsSchemas; }
            set { m_partitionsSchemas = value; }
        }

        public DbDataReader Credentials
        {
            get { return m_credentials; }
            set { m_credentials = value; }
        }

        public DbDataReader FullTextIndexesColumns
        {
            get { return m_fulltextIndexesColumns; }
            set { m_fulltextIndexesColumns = value; }
        }

        public DbDataReader Queues
        {
            get { return m_queues; }
            set { m_queues = value; }
        }

        public DbDataReader Assemblies
        {
            get { return m_assemblies; }
            set { m_assemblies = value; }
        }

        public DbDataReader ForeignKeysColumns
        {
            get { return m_foreignKeysColumns; }
            set { m_foreignKeysColumns = value; }
        }

        public DbDataReader Users
        {
            get { return m_users; }
            set { m_users = value; }
        }

        public DbDataReader TablesColumns
        {
            get { return m_tablesColumns; }
            set { m_tablesColumns = value; }
        }

        public DbDataReader PartitionFunctionsValues
        {
            get { return m_partitionFunctionsValues; }
            set { m_partitionFunctionsValues = value; }
        }

        public DbDataReader Statistics
        {
            get { return m_statistics; }
            set { m_statistics = value; }
        }

        public DbDataReader NumberedProcedures
        {
            get { return m_numberedProcedures; }
            set { m_numberedProcedures = value; }
        }

        public DbDataReader IndexesKeys
        {
            get { return m_indexesKeys; }
            set { m_indexesKeys = value; }
        }

        public DbDataReader Routes
        {
            get { return m_routes; }
            set { m_routes = value; }
        }

        public DbDataReader ExtendedProperties
        {
            get { return m_extendedProperties; }
            set { m_extendedProperties = value; }
        }

        public DbDataReader Schemas
        {
            get { return m_schemas; }
            set { m_schemas = value; }
        }

        public DbDataReader PartitionFunctions
        {
            get { return m_partitionFunctions; }
            set { m_partitionFunctions = value; }
        }

        public DbDataReader AssembliesFiles
        {
            get { return m_assembliesFiles; }
            set { m_assembliesFiles = value; }
        }

        public DbDataReader Views
        {
            get { return m_views; }
            set { m_views = value; }
        }

        public DbDataReader Filegroups
        {
            get { return m_filegroups; }
            set { m_filegroups = value; }
        }

        public DbDataReader Files
        {
            get { return m_files; }
            set { m_files = value; }
        }

        public DbDataReader XmlIndexes
        {
            get { return m_xmlIndexes; }
            set { m_xmlIndexes = value; }
        }

        public DbDataReader Services
        {
            get { return m_services; }
            set { m_services = value; }
        }

        public DbDataReader DdlTriggers
        {
            get { return m_ddlTriggers; }
            set { m_ddlTriggers = value; }
        }

        public DbDataReader TriggersEvents
        {
            get { return m_triggerEvents; }
            set { m_triggerEvents = value; }
        }

        public DbDataReader Contracts
        {
            get { return m_contracts; }
            set { m_contracts = value; }
        }

        public DbDataReader EncryptedObjectsBodies
        {
            get { return m_encryptedObjectsBodies; }
            set { m_encryptedObjectsBodies = value; }
        }

        /// <summary>
        /// Read-only, so this value changes only when FillDataTables runs.
        /// </summary>
        public DbDataReader EncryptedObjects
        {
            get { return m_encryptedObjects; }
        }

        public DbDataReader RemoteServiceBindings
        {
            get { return m_remoteServiceBindings; }
            set { m_remoteServiceBindings = value; }
        }

        public DbDataReader Certificates
        {
            get { return m_certificates; }
            set { m_certificates = value; }
        }

        public DbDataReader AsymmetricKeys
        {
            get { return m_asymmetricKeys; }
            set { m_asymmetricKeys = value; }
        }

        public DbDataReader SymmetricKeys
        {
            get { return m_symmetricKeys; }
            set { m_symmetricKeys = value; }
        }

        public DbDataReader FullTextCatalogs
        {
            get { return m_fulltextCatalogs; }
            set { m_fulltextCatalogs = value; }
        }

        public DbDataReader Synonyms
        {
            get { return m_synonyms; }
            set { m_synonyms = value; }
        }

        public DbDataReader FullTextIndexes
        {
            get { return m_fulltextIndexes; }
            set { m_fulltextIndexes = value; }
        }

        public DbDataReader Tables
        {
            get { return m_tables; }
            set { m_tables = value; }
        }

        public DbDataReader RoleMembers
        {
            get { return m_roleMembers; }
            set { m_roleMembers = value; }
        }

        public DbDataReader Indexes
        {
            get { return m_indexes; }
            set { m_indexes = value; }
        }

        public DbDataReader ObjectsBodies
        {
            get { return m_objectsBodies; }
            set { m_objectsBodies = value; }
        }

        public DbDataReader Types
        {
            get { return m_types; }
            set { m_types = value; }
        }

        public DbDataReader ContractsMessageUsages
        {
            get { return m_contractsMessageUsages; }
            set { m_contractsMessageUsages = value; }
        }

        public DbDataReader DataSpaces
        {
            get { return m_dataSpaces; }
            set { m_dataSpaces = value; }
        }

        public DbDataReader EventTypesForNotifications
        {
            get { return m_eventTypesForNotifications; }
            set { m_eventTypesForNotifications = value; }
        }

        public DbDataReader MessageTypes
        {
            get { return m_messageTypes; }
            set { m_messageTypes = value; }
        }

        public DbDataReader References
        {
            get { return m_references; }
            set { m_references = value; }
        }

        public DbDataReader Triggers
        {
            get { return m_triggers; }
            set { m_triggers = value; }
        }

        public DbDataReader ServicesContractUsages
        {
            get { return m_servicesContractUsages; }
            set { m_servicesContractUsages = value; }
        }

        public DbDataReader CheckConstraints
        {
            get { return m_checkConstraints; }
            set { m_checkConstraints = value; }
        }

        public DbDataReader Permissions
        {
            get { return m_permissions; }
            set { m_permissions = value; }
        }

        public DbDataReader EventNotifications
        {
            get { return m_eventNotifications; }
            set { m_eventNotifications = value; }
        }

        public DbDataReader Subobjects
        {
            get { return m_subObjects; }
            set { m_subObjects = value; }
        }

        public DbDataReader XmlSchemaCollections
        {
            get { return m_xmlSchemaCollections; }
            set { m_xmlSchemaCollections = value; }
        }

        public DbDataReader PartitionColumns
        {
            get { return m_partitionColumns; }
            set { m_partitionColumns = value; }
        }

        public DbDataReader DefaultConstraints
        {
            get { return m_defaultConstraints; }
            set { m_defaultConstraints = value; }
        }

        public DbDataReader Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        public DbDataReader AssemblyModules
        {
            get { return m_assemblyModules; }
            set { m_assemblyModules = value; }
        }

        public DbDataReader Partitions
        {
            get { return m_partitions; }
            set { m_partitions= value; }
        }

        public DbDataReader FunctionOrderColumns
        {
            get { return m_functionOrderColumns; }
            set { m_functionOrderColumns = value; }
        }

        public DbDataReader FulltextStopList
        {
            get { return m_fulltextStopList; }
            set { m_fulltextStopList = value; }
        }

        public DbDataReader FulltextStopWords
        {
            get { return m_fulltextStopwords; }
            set { m_fulltextStopwords = value; }
        }

        /// <summary>
        /// Null unless the last fill ran at level 100 or above with CDC enabled and SysViews
        /// provided the CDC tables view. CDCColumns follows the same rule.
        /// </summary>
        public DbDataReader CDCTables
        {
            get { return m_cdctables; }
        }

        public DbDataReader CDCColumns
        {
            get { return m_cdccolumns; }
        }

        /// <summary>
        /// Built only at level 110 and above. At lower levels it keeps its previous value, which is
        /// null on a first fill.
        /// </summary>
        public DbDataReader Sequences
        {
            get { return m_sequences; }
        }

        public DbDataReader SearchPropertyLists
        {
            get { return m_searchPropertyList; }
        }

        public DbDataReader SearchProperties
        {
            get { return m_searchProperties; }
        }

        public DbDataReader FileTablesList
        {
            get { return m_fileTablesList; }
        }

        /// <summary>
        /// Set only at level 120 and above, in its own branch of FillDataTables.
        /// </summary>
        public DbDataReader MemoryOptimizedTablesList
        {
            get { return m_memoryOptimizedTablesList; }
        }

        /// <summary>
        /// This property and the read-only ones after it, down to XmlIndexPaths, are filled only at
        /// level 130 and above.
        /// </summary>
        public DbDataReader ExternalDataSources
        {
            get { return m_externalDataSources; }
        }

        public DbDataReader ExternalFileFormats
        {
            get { return m_externalFileFormats; }
        }

        public DbDataReader ExternalTables
        {
            get { return m_externalTables; }
        }

        public DbDataReader SecurityPolicies
        {
            get { return m_securityPolicies; }
        }

        public DbDataReader SecurityPolicyPredicates
        {
            get { return m_securityPolicyPredicates; }
        }

        public DbDataReader ExternalResourcePools
        {
            get { return m_externalResourcePools; }
        }

        public DbDataReader ExternalResourcePoolAffinities
        {
            get { return m_externalResourcePoolAffinities; }
        }

        public DbDataReader DatabaseScopedCredentials
        {
            get { return m_databaseScopedCredentials; }
        }

        public DbDataReader XmlIndexNamespaces
        {
            get { return m_xmlIndexNamespaces; }
        }

        public DbDataReader XmlIndexPaths
        {
            get { return m_xmlIndexPaths; }
        }

        /// <summary>
        /// Holds whatever provider a caller assigns and starts out null.
        /// </summary>
        public IScriptFormatProvider FormatProvider
        {
            get
            {
                return m_formatProvider;
            }
            set
            {
                m_formatProvider = value;
            }
        }

        /// <summary>
        /// These version flags are constants and do not depend on the connected source: IsSql2008
        /// returns true and the others return false. DbVersion, in contrast, reports the mapped
        /// level, for example 80 for a Sql2000 source.
        /// </summary>
        public bool IsSql70
        {
            get { return false; }
        }

        public bool IsSql2000
        {
            get { return false; }
        }

        public bool IsSql2005
        {
            get { return false; }
        }

        public bool IsSql2008
        {
            get { return true; }
        }

        public bool IsSql2012
        {
            get { return false; }
        }

        /// <summary>
        /// The setter stores the flag and forwards it to SysViews when one exists. Before a
        /// connection the value is only stored, and TryConnect copies it across.
        /// </summary>
        public bool UseDecrypt
        {
            get
            {
                return m_decryptBodies;
            }
            set
            {
                m_decryptBodies = value;

                if (m_sysViews != null)
                {
                    m_sysViews.UseDecry = m_decryptBodies;
                }
            }
        }

        /// <summary>
        /// Works the same way as UseDecrypt, but for the separate 2005 decryption switch on
        /// SysViews.
        /// </summary>
        public bool UseDecrypt2005
        {
            get
            {
                return m_decryptBodies2005;
            }
            set
            {
                m_decryptBodies2005 = value;
                if (m_sysViews != null)
                {
                    m_sysViews.UseDecry2005 = m_decryptBodies2005;
                }
            }
        }

        /// <summary>
        /// Reads from the description. Before TryConnect it returns 90 from the constructor;
        /// afterwards it returns the level mapped from the source. ServerVersion below always
        /// matches it.
        /// </summary>
        public int DbVersion { get { return m_dbDescription.Version; } }

        public int ServerVersion { get { return m_dbDescription.ServerVersion; } }

        /// <summary>
        /// UpdateDbDescriptionInfo does not touch ServerName or ServerCase. Both return the
        /// constructor values unless a caller changes them through Description.
        /// </summary>
        public string ServerName
        {
            get { return m_dbDescription.ServerName; }
        }

        public string ServerCase
        {
            get { return m_dbDescription.ServerCaseSensitivity; }
        }

        public string DbName { get { return m_dbDescription.Name; } }

        /// <summary>
        /// CurrentUser and IsDbo are constants and do not look at the source.
        /// </summary>
        public string CurrentUser { get { return "dbo"; } }

        public bool IsDbo { get { return true; } }

        public DbDescription Description { get { return m_dbDescription; } }

        /// <summary>
        /// Builds a new one-element array on every call. The element is the shared description
        /// instance itself, not a copy, so changes made through it affect this object.
        /// </summary>
        public DbDescription[] Databases { get { return new DbDescription[] { Description }; } }

        /// <summary>
        /// Both post-processing hooks have empty bodies, so the scripting object passed in is not
        /// used.
        /// </summary>
        public void PostProcess(IScripting scripting)
        {
        }

        public void PostProcessMetadata(IScripting scripting)
        {
        }

        /// <summary>
        /// The getter returns null and the setter drops its value, so no object filter is ever
        /// held.
        /// </summary>
        public ISqlObject[] ObjectsFilter
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Reports SqlObjClass.All no matter what is assigned, because the setter discards the
        /// value.
        /// </summary>
        public SqlObjClass ObjectClassFilter
        {
            get
            {
                return SqlObjClass.All;
            }
            set
            {
            }
        }
        #endregion

        /// <summary>
        /// Returns null. Database details come through Description and Databases instead.
        /// </summary>
        public System.Data.Common.DbDataReader DatabaseInfo
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Reads FamilyGuid from the data source, so it needs a successful TryConnect. Before that,
        /// m_dataSource holds its default value.
        /// </summary>
        public Guid DbGuid
        {
            get
            {
                return m_dataSource.FamilyGuid;
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Passes true to the Dispose(bool) overload, then tells the garbage collector not to run a
        /// finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Decry stuff
        /// <summary>
        /// Returns null. Decryption behaviour here rests on the UseDecrypt and UseDecrypt2005 flags
        /// that this class forwards to SysViews.
        /// </summary>
        public SelsaRen.Common.Decry.Decryptor Decryptor
        {
            get
            {
                return null;
            }
        }
        #endregion Decry stuff
    }
}
