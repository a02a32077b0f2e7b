/*
 * Publishes a database's schema metadata as `DbDataReader` properties, drawing the data from a
 * source that a derived class supplies through `CreateDataSource`. `TryConnect` must run first. It
 * creates and validates the source, copies its name, version, collation and identity into
 * `Description`, and wraps the source in a `SysViews` object that holds every schema view.
 * `FillDataTables` (reached through `FillMetadata` or `FillObjectsList`) then pulls one reader per
 * view into the matching property, gated by `Description.ServerVersion`. The two decrypt flags can
 * be set before or after connecting; they are stored here and pushed into the `SysViews` instance
 * whenever one exists.
 */
using System;
using System.Data.Common;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
    public abstract partial class OfflineMetadataSource<TDataSource> : IMetadataSource, IDisposable where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Holds its default value until `TryConnect` succeeds. A non-null value is what makes
        /// later `TryConnect` calls return at once, and a failed connect resets it to default.
        /// </summary>
        private TDataSource m_dataSource;
        /// <summary>
        /// Kept here rather than only on `SysViews`, so a value set before `TryConnect` can be
        /// copied into the `SysViews` instance created there.
        /// </summary>
        private bool m_decryptBodies;
        private bool m_decryptBodies2005;
        /// <summary>
        /// Created in `TryConnect` from `m_dataSource`; `FillDataTables` reads every view through
        /// it, and `FillMetadata` uses its null state to tell whether a connect has happened.
        /// </summary>
        private SysViews<TDataSource> m_sysViews;

        /// <summary>
        /// Seeds `Description` so that the name, version and collation properties answer before any
        /// connect. `UpdateDbDescriptionInfo` later overwrites `Name`, `Version`, `ServerVersion`,
        /// `Collation`, `IsCaseInsensitive`, `DateCreated` and `Id`; the other values set here stay
        /// as they are.
        /// </summary>
        protected OfflineMetadataSource()
        {
            Description.Id = 1;
            Description.Collation = "SQL_Latin1_General_CP1_CI_AS";
            Description.DateCreated = DateTime.Now;
            Description.IsCaseInsensitive = true;
            Description.Name = "DefaultDb";
            Description.Owner = "dbo";
            Description.ServerCaseSensitivity = "MIXED";
            Description.ServerName = "DefaultServer";
            // This default matters after connecting too: a source version the switch in
            // `UpdateDbDescriptionInfo` does not list leaves `Version`, and so `ServerVersion`, at
            // this value.
            Description.Version = (int) MsSQLServerVersion.MsSQL2005;
            Description.ServerVersion = (int) MsSQLServerVersion.MsSQL2005;
            Description.Containment = "None";
            Description.DefaultLanguage = "";
            Description.DefaultFulltextLanguage = "";
            Description.IsTransformNoiseWordsOn = false;
            Description.IsNestedTriggersOn = false;
            Description.TwoDigitYearCutoff = 0;
            Description.IsChangeTracking = false;
            Description.IsFulltextSearch = true;
            Description.IsAutoCleanupOn = 0;
            Description.RetentionPeriod = 0;
            Description.RetentionPeriodUnits = 0;
        }

        public DbDataReader ExternalTables { get; private set; }

        protected abstract TDataSource CreateDataSource();

        /// <summary>
        /// Standard dispose pattern: runs the disposing overload, then tells the garbage collector
        /// this object needs no finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public DbDataReader Assemblies { get; set; }

        public DbDataReader AssembliesFiles { get; set; }

        public DbDataReader AssemblyModules { get; set; }

        public DbDataReader AsymmetricKeys { get; set; }

        public DbDataReader CDCColumns { get; private set; }

        public DbDataReader CDCTables { get; private set; }

        public DbDataReader Certificates { get; set; }

        public DbDataReader CheckConstraints { get; set; }

        public DbDataReader Contracts { get; set; }

        public DbDataReader ContractsMessageUsages { get; set; }

        public DbDataReader Credentials { get; set; }

        public string CurrentUser
        {
            get { return "dbo"; }
        }

        public DbDataReader DatabaseInfo
        {
            get { return null; }
        }

        /// <summary>
        /// Always a one-element array holding the same `Description` instance, so later updates to
        /// `Description` show through it.
        /// </summary>
        public DbDescription[] Databases
        {
            get { return new[] { Description }; }
        }

        public DbDataReader DatabaseScopedCredentials { get; private set; }

        public DbDataReader DataSpaces { get; set; }

        /// <summary>
        /// Reads straight from the data source, so before a successful `TryConnect` it works on
        /// `m_dataSource`'s default value.
        /// </summary>
        public Guid DbGuid
        {
            get { return m_dataSource.FamilyGuid; }
        }

        public string DbName
        {
            get { return Description.Name; }
        }
        public int DbVersion
        {
            get { return Description.Version; }
        }
        public DbDataReader DdlTriggers { get; set; }

        public Decry.Decryptor Decryptor
        {
            get { return null; }
        }

        public DbDataReader DefaultConstraints { get; set; }

        public DbDataReader EncryptedObjects { get; private set; }

        public DbDataReader EncryptedObjectsBodies { get; set; }

        public DbDataReader EventNotifications { get; set; }

        public DbDataReader EventTypesForNotifications { get; set; }

        public DbDataReader ExtendedProperties { get; set; }

        public DbDataReader ExternalDataSources { get; private set; }

        public DbDataReader ExternalFileFormats { get; private set; }

        public DbDataReader ExternalResourcePoolAffinities { get; private set; }

        public DbDataReader ExternalResourcePools { get; private set; }

        public DbDataReader Filegroups { get; set; }

        public DbDataReader Files { get; set; }

        public DbDataReader FileTablesList { get; private set; }

        /// <summary>
        /// Requires a prior successful `TryConnect`, because `m_sysViews` is used without a null
        /// check. Each call asks every view for a new reader. Version tiers are cumulative because
        /// each uses `&gt;=`: a 2012 source runs the base list and the 2005, 2008 and 2012 blocks,
        /// while the 2014 and 2016 properties keep whatever they already held.
        /// </summary>
        public void FillDataTables()
        {
            CheckConstraints = m_sysViews.CheckConstraints.GetReader();
            DefaultConstraints = m_sysViews.DefaultConstraints.GetReader();
            Indexes = m_sysViews.Indexes.GetReader();
            IndexesKeys = m_sysViews.IndexKeys.GetReader();
            Filegroups = m_sysViews.FileGroups.GetReader();
            FullTextCatalogs = m_sysViews.FulltextCatalogs.GetReader();
            FullTextIndexes = m_sysViews.FulltextIndexes.GetReader();
            FullTextIndexesColumns = m_sysViews.FulltextIndexColumns.GetReader();
            ExtendedProperties = m_sysViews.ExtendedProperties.GetReader();
            Objects = m_sysViews.Objects.GetReader();
            ObjectsMetadata = m_sysViews.ObjectsMetadata.GetReader();
            ObjectsBodies = m_sysViews.Bodies.GetReader();
            EncryptedObjects = m_sysViews.EncryptedObjects.GetReader();
            Parameters = m_sysViews.Parameters.GetReader();
            Permissions = m_sysViews.Permissions.GetReader();
            References = m_sysViews.ForeignKeys.GetReader();
            RoleMembers = m_sysViews.RoleMembers.GetReader();
            Statistics = m_sysViews.Statistics.GetReader();
            Subobjects = m_sysViews.SubObjects.GetReader();
            Tables = m_sysViews.Tables.GetReader();
            TablesColumns = m_sysViews.TableColumns.GetReader();
            Triggers = m_sysViews.Triggers.GetReader();
            Types = m_sysViews.Types.GetReader();
            Users = m_sysViews.Users.GetReader();
            Views = m_sysViews.Views.GetReader();

            // Besides loading the 2005-level views, this block clears the 2008 and 2012 readers it
            // owns (`Partitions`, CDC, stoplists, search properties). For a 2005 source they
            // therefore end up null, and for newer sources the later blocks refill them.
            if (Description.ServerVersion >= (int) MsSQLServerVersion.MsSQL2005)
            {
                Assemblies = m_sysViews.Assemblies.GetReader();
                AssembliesFiles = m_sysViews.AssemblyFiles.GetReader();
                AssemblyModules = m_sysViews.AssemblyModules.GetReader();
                AsymmetricKeys = m_sysViews.AsymmetricKeys.GetReader();
                Certificates = m_sysViews.Certificates.GetReader();
                Contracts = m_sysViews.Contracts.GetReader();
                ContractsMessageUsages = m_sysViews.ContractMessageUsages.GetReader();
                Credentials = m_sysViews.Credentials.GetReader();
                DataSpaces = m_sysViews.DataSpaces.GetReader();
                DdlTriggers = m_sysViews.DdlTriggers.GetReader();
                // Not taken from a view: an empty in-memory table is wrapped so that consumers get
                // a readable reader with no rows.
                EncryptedObjectsBodies = new SimpleDataTableReader(new SimpleDataTable());
                EventNotifications = m_sysViews.EventNotifications.GetReader();
                EventTypesForNotifications = m_sysViews.EventTypesForNotifications.GetReader();
                ForeignKeysColumns = m_sysViews.ForeignKeyColumns.GetReader();
                MessageTypes = m_sysViews.MessageTypes.GetReader();
                NumberedProcedures = m_sysViews.NumberedProcedures.GetReader();
                PartitionColumns = m_sysViews.PartitionColumns.GetReader();
                PartitionFunctions = m_sysViews.PartitionFunctions.GetReader();
                PartitionFunctionsValues = m_sysViews.PartitionFunctionsValues.GetReader();
                PartitionsSchemas = m_sysViews.PartitionSchemas.GetReader();
                Queues = m_sysViews.Queues.GetReader();
                RemoteServiceBindings = m_sysViews.RemoteServiceBindings.GetReader();
                Routes = m_sysViews.Routes.GetReader();
                Schemas = m_sysViews.Schemas.GetReader();
                Services = m_sysViews.Services.GetReader();
                ServicesContractUsages = m_sysViews.ServiceContractUsages.GetReader();
                SymmetricKeys = m_sysViews.SymmetricKeys.GetReader();
                Synonyms = m_sysViews.Synonyms.GetReader();
                TriggersEvents = m_sysViews.TriggerEvents.GetReader();
                XmlIndexes = m_sysViews.XmlIndexes.GetReader();
                XmlSchemaCollections = m_sysViews.XmlSchemaCollections.GetReader();
                Partitions = null;
                FunctionOrderColumns = null;
                FulltextStopList = null;
                FulltextStopWords = null;
                CDCTables = null;
                CDCColumns = null;
                SearchProperties = null;
                SearchPropertyLists = null;
            }

            if (Description.ServerVersion >= (int) MsSQLServerVersion.MsSQL2008)
            {
                Partitions = m_sysViews.Partitions.GetReader();
                FunctionOrderColumns = m_sysViews.FunctionOrderColumns.GetReader();
                FulltextStopList = m_sysViews.FulltextStopList.GetReader();
                FulltextStopWords = m_sysViews.FulltextStopwords.GetReader();

                // `IsCDCEnabled` is updated only for 2008 and later sources. The CDC readers are
                // fetched only when it is set and `SysViews` actually exposes each view, since
                // either view may be null.
                Description.IsCDCEnabled = m_sysViews.IsEnableCdc;
                if (Description.IsCDCEnabled)
                {
                    if (m_sysViews.CDCTables != null)
                        CDCTables = m_sysViews.CDCTables.GetReader();
                    if (m_sysViews.CDCColumns != null)
                        CDCColumns = m_sysViews.CDCColumns.GetReader();
                }
            }
            if (Description.ServerVersion >= (int) MsSQLServerVersion.MsSQL2012)
            {
                SearchProperties = m_sysViews.SearchProperties.GetReader();
                SearchPropertyLists = m_sysViews.SearchPropertyList.GetReader();
                Sequences = m_sysViews.Sequences.GetReader();
                FileTablesList = m_sysViews.FileTablesList.GetReader();
            }
            if (Description.ServerVersion >= (int) MsSQLServerVersion.MsSQL2014)
            {
                MemoryOptimizedTablesList = m_sysViews.MemoryOptimizedTablesList.GetReader();
            }

            if (Description.ServerVersion >= (int) MsSQLServerVersion.MsSQL2016)
            {
                ExternalDataSources = m_sysViews.ExternalDataSources.GetReader();
                ExternalFileFormats = m_sysViews.ExternalFileFormats.GetReader();
                ExternalTables = m_sysViews.ExternalTables.GetReader();
                SecurityPolicies = m_sysViews.SecurityPolicies.GetReader();
                SecurityPolicyPredicates = m_sysViews.SecurityPolicyPredicates.GetReader();
                ExternalResourcePools = m_sysViews.ExternalResourcePools.GetReader();
                ExternalResourcePoolAffinities = m_sysViews.ExternalResourcePoolAffinities.GetReader();
                DatabaseScopedCredentials = m_sysViews.DatabaseScopedCredentials.GetReader();
                XmlIndexNamespaces = m_sysViews.XmlIndexNamespaces.GetReader();
                XmlIndexPaths = m_sysViews.XmlIndexPaths.GetReader();
            }
        }

        /// <summary>
        /// Does nothing when not yet connected, whereas `FillObjectsList` calls `FillDataTables`
        /// unconditionally and so relies on `TryConnect` having succeeded.
        /// </summary>
        public void FillMetadata()
        {
            if (m_sysViews != null)
                FillDataTables();
        }

        public void FillObjectsList()
        {
            FillDataTables();
        }

        public DbDataReader ForeignKeysColumns { get; set; }

        public IScriptFormatProvider FormatProvider { get; set; }

        public DbDataReader FullTextCatalogs { get; set; }

        public DbDataReader FullTextIndexes { get; set; }

        public DbDataReader FullTextIndexesColumns { get; set; }

        public DbDataReader FulltextStopList { get; set; }

        public DbDataReader FulltextStopWords { get; set; }

        public DbDataReader FunctionOrderColumns { get; set; }

        public DbDataReader Indexes { get; set; }

        public DbDataReader IndexesKeys { get; set; }

        /// <summary>
        /// These flags are constants and do not follow the data source; for example, `IsSql2008` is
        /// true even for a 2005 or 2019 source. Version-specific choices in this class use
        /// `Description.ServerVersion` instead.
        /// </summary>
        public bool IsDbo
        {
            get { return true; }
        }
        public bool IsOffline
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
        public DbDataReader MemoryOptimizedTablesList { get; private set; }

        public DbDataReader MessageTypes { get; set; }

        public DbDataReader NumberedProcedures { get; set; }

        /// <summary>
        /// The setter discards its value and the getter always reports `None`, so no object-class
        /// filter ever applies; `ObjectsFilter` below behaves the same way with null.
        /// </summary>
        public SqlObjClass ObjectClassFilter
        {
            get { return SqlObjClass.None; }
            set { }
        }

        public DbDataReader Objects { get; private set; }

        public DbDataReader ObjectsBodies { get; set; }

        public ISqlObject[] ObjectsFilter
        {
            get { return null; }
            set { }
        }

        public DbDataReader ObjectsMetadata { get; private set; }

        public event OnCheckCancel OnCheckCancel;

        public DbDataReader Parameters { get; set; }

        public DbDataReader PartitionColumns { get; set; }

        public DbDataReader PartitionFunctions { get; set; }

        public DbDataReader PartitionFunctionsValues { get; set; }

        public DbDataReader Partitions { get; set; }

        public DbDataReader PartitionsSchemas { get; set; }

        public DbDataReader Permissions { get; set; }

        /// <summary>
        /// Intentionally empty; as do `PostProcessMetadata`, it leaves the scripting result
        /// untouched.
        /// </summary>
        public void PostProcess(IScripting scripting)
        {
        }

        public void PostProcessMetadata(IScripting scripting)
        {
        }

        public DbDataReader Queues { get; set; }

        public DbDataReader References { get; set; }

        public DbDataReader RemoteServiceBindings { get; set; }

        public DbDataReader RoleMembers { get; set; }

        public DbDataReader Routes { get; set; }

        public DbDataReader Schemas { get; set; }

        public DbDataReader SearchProperties { get; private set; }

        public DbDataReader SearchPropertyLists { get; private set; }

        public DbDataReader SecurityPolicies { get; private set; }

        public DbDataReader SecurityPolicyPredicates { get; private set; }

        public DbDataReader Sequences { get; private set; }

        public string ServerCase
        {
            get { return Description.ServerCaseSensitivity; }
        }

        public string ServerName
        {
            get { return Description.ServerName; }
        }

        public int ServerVersion
        {
            get { return Description.ServerVersion; }
        }

        public DbDataReader Services { get; set; }

        public DbDataReader ServicesContractUsages { get; set; }

        public DbDataReader Statistics { get; set; }

        public DbDataReader Subobjects { get; set; }

        public DbDataReader SymmetricKeys { get; set; }

        public DbDataReader Synonyms { get; set; }

        public DbDataReader Tables { get; set; }

        public DbDataReader TablesColumns { get; set; }

        public DbDataReader Triggers { get; set; }

        public DbDataReader TriggersEvents { get; set; }

        /// <summary>
        /// Either returns true or throws; it never returns false. Once connected, it returns at
        /// once without rebuilding anything. Steps run in a fixed order: create the source,
        /// validate it, copy its facts into `Description`, then build `SysViews` and apply the
        /// stored decrypt flags.
        /// </summary>
        public bool TryConnect()
        {
            if (m_dataSource != null)
                return true;

            try
            {
                // The derived class decides how the source is produced; any exception it throws
                // goes through the same reset-and-rethrow path.
                m_dataSource = CreateDataSource();
                // Validation comes before `UpdateDbDescriptionInfo`, so `Description` is never
                // filled from a source that has no version or no tables.
                CheckDataSource();
                UpdateDbDescriptionInfo();
                m_sysViews = new SysViews<TDataSource>(m_dataSource);
                m_sysViews.UseDecry = m_decryptBodies;
                m_sysViews.UseDecry2005 = m_decryptBodies2005;
            }
            catch
            {
                m_dataSource = default(TDataSource);
                m_sysViews = null;
                throw;
            }
            return true;
        }

        public DbDataReader Types { get; set; }

        /// <summary>
        /// The setter stores the flag and, if already connected, forwards it at once; before
        /// connecting, `TryConnect` applies the stored value. `UseDecrypt2005` follows the same
        /// pattern for the 2005 flag.
        /// </summary>
        public bool UseDecrypt
        {
            get { return m_decryptBodies; }
            set
            {
                m_decryptBodies = value;
                if (m_sysViews != null)
                    m_sysViews.UseDecry = m_decryptBodies;
            }
        }

        public bool UseDecrypt2005
        {
            get { return m_decryptBodies2005; }
            set
            {
                m_decryptBodies2005 = value;
                if (m_sysViews != null)
                    m_sysViews.UseDecry2005 = m_decryptBodies2005;
            }
        }

        public DbDataReader Users { get; set; }

        public DbDataReader Views { get; set; }

        public DbDataReader XmlIndexes { get; set; }

        public DbDataReader XmlIndexNamespaces { get; private set; }

        public DbDataReader XmlIndexPaths { get; private set; }

        public DbDataReader XmlSchemaCollections { get; set; }

        public DbDescription Description { get; } = new DbDescription();

        /// <summary>
        /// Raises `OnCheckCancel` only when a handler is subscribed, avoiding a null-delegate
        /// invocation.
        /// </summary>
        private void CheckCancel()
        {
            if (OnCheckCancel != null)
                OnCheckCancel();
        }

        /// <summary>
        /// Checks run in order, and each failure raises `NotSupportedException`, which `TryConnect`
        /// passes on after resetting its state.
        /// </summary>
        private void CheckDataSource()
        {
            if (m_dataSource == null)
                throw new NotSupportedException("Invalid data source.");

            // The interpolated enum value prints as its member name, so the message names the
            // undetected state.
            if (m_dataSource.Version == MsSQLServerVersion.Undetected)
                throw new NotSupportedException($"Backup version {m_dataSource.Version} not supported");

            // A source with an empty table collection has nothing the schema views could read, so
            // it is rejected here rather than yielding empty readers later.
            if (m_dataSource.TablesCollection.Count == 0)
                throw new NotSupportedException("Can't load data from the provided data source.");
        }

        /// <summary>
        /// Decides case-insensitivity from the last `_ci`, `_cs` and `_bin` markers, matched
        /// without regard to case, in the collation name. `_ci` must exist and come after both of
        /// the others. "SQL_Latin1_General_CP1_CI_AS" has `_ci` at index 22 and no other marker
        /// (-1), so it is true. "Latin1_General_CS_AS" and "Latin1_General_BIN" have no `_ci`, so
        /// they are false. A null or empty name is false.
        /// </summary>
        private static bool IsCaseInsensitive(string collationName)
        {
            if (string.IsNullOrEmpty(collationName))
                return false;

            var idxBIN = collationName.LastIndexOf("_bin", StringComparison.OrdinalIgnoreCase);
            var idxCI = collationName.LastIndexOf("_ci", StringComparison.OrdinalIgnoreCase);
            var idxCS = collationName.LastIndexOf("_cs", StringComparison.OrdinalIgnoreCase);
            return idxCI != -1 && idxCI > idxBIN && idxCI > idxCS;
        }

        /// <summary>
        /// Returns quietly when no source exists, leaving the constructor defaults in place.
        /// </summary>
        private void UpdateDbDescriptionInfo()
        {
            if (m_dataSource == null)
                return;

            Description.Name = m_dataSource.Name;

            // Maps the source's detected version onto the values used by the tier checks in
            // `FillDataTables`. 2008 Express folds into the plain 2008 value, so it gets the 2008
            // views. An unlisted version changes nothing here.
            switch (m_dataSource.Version)
            {
                case MsSQLServerVersion.MsSQL2005:
                    Description.Version = (int) MsSQLServerVersion.MsSQL2005;
                    break;
                case MsSQLServerVersion.MsSQL2008:
                case MsSQLServerVersion.MsSQL2008Express:
                    Description.Version = (int) MsSQLServerVersion.MsSQL2008;
                    break;
                case MsSQLServerVersion.MsSQL2012:
                    Description.Version = (int) MsSQLServerVersion.MsSQL2012;
                    break;
                case MsSQLServerVersion.MsSQL2014:
                    Description.Version = (int) MsSQLServerVersion.MsSQL2014;
                    break;
                case MsSQLServerVersion.MsSQL2016:
                    Description.Version = (int) MsSQLServerVersion.MsSQL2016;
                    break;
                case MsSQLServerVersion.MsSQL2017:
                    Description.Version = (int) MsSQLServerVersion.MsSQL2017;
                    break;
                case MsSQLServerVersion.MsSQL2019:
                    Description.Version = (int) MsSQLServerVersion.MsSQL2019;
                    break;
            }

            // `ServerVersion` always mirrors `Version` after a connect, and it is the value that
            // gates which readers `FillDataTables` loads.
            Description.ServerVersion = Description.Version;
            // The source's own collation value is turned into a name through its system
            // properties, and the case-sensitivity flag on the next line is derived from that
            // name.
            Description.Collation = m_dataSource.SystemProperties.GetCollationName(m_dataSource.Collation);
            Description.IsCaseInsensitive = IsCaseInsensitive(Description.Collation);
            Description.DateCreated = m_dataSource.DateCreated;
            Description.Id = (int) m_dataSource.Id;
        }
    }
}
