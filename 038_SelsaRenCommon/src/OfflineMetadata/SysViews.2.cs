/*
 * Exposes SQL Server catalog tables and derived metadata, read through an offline data source, as
 * lazily loaded properties of SysViews. Each getter checks its own backing field and calls a
 * loader only while that field is null, then returns the stored table on later reads. Where the
 * catalog layout differs by server release, the getter switches on m_dataSource.Version to pick a
 * release-specific loader. Some switches have no default branch, so on versions they do not list
 * the field stays null and null is returned. A few raw system tables are read by schema-qualified
 * name through LoadTable, and the rest go through dedicated Load methods.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Engine;
using OfflineDataTable = SelsaRen.Common.OfflineMetadata.Internal.OfflineDataTable;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Reads the raw [sys].[syssingleobjrefs] table through LoadTable with the current data
        /// source on the first read and stores it in m_sysSingleObjRefs2005. If the stored value is
        /// still null, the next read loads it again.
        /// </summary>
        internal OfflineDataTable SysSingleObjRefs2005 {
            get {if (m_sysSingleObjRefs2005 == null) {
                    m_sysSingleObjRefs2005 = LoadTable(m_dataSource,  "[sys].[syssingleobjrefs]");
                }
                return m_sysSingleObjRefs2005;
            }
        }

        /// <summary>
        /// Same lazy pattern over [sys].[sysidxstats]. The table name is fixed here and is not
        /// chosen by Version, unlike the version-switched getters further down.
        /// </summary>
        internal OfflineDataTable SysIdxStats2005 {get {
                if (m_sysIdxStats2005 == null) {
                    m_sysIdxStats2005 = LoadTable(m_dataSource,  "[sys].[sysidxstats]");
                }
                return m_sysIdxStats2005;
            }
        }

        /// <summary>
        /// Loads [sys].[sysbinobjs] by name on first read. Like the two properties above it is
        /// internal, so only code in the same assembly reaches this raw table.
        /// </summary>
        internal OfflineDataTable SysBinObjs {get {if (m_sysBinObjs == null) {
                    m_sysBinObjs = LoadTable(m_dataSource,  "[sys].[sysbinobjs]");
                }
                return m_sysBinObjs;
            }
        }

        /// <summary>
        /// Loads [sys].[sysclsobjs] by name once and reuses the cached m_sysClsObjs afterwards.
        /// </summary>
        internal OfflineDataTable SysClsObjs {get {if (m_sysClsObjs == null) {
                    m_sysClsObjs = LoadTable(m_dataSource,  "[sys].[sysclsobjs]");
                }
                return m_sysClsObjs;
            }
        }

        /// <summary>
        /// Only Sql2000 reads the [dbo].[sysfilegroups] table directly by name. Every other Version
        /// value, 2005 and later included, goes through LoadSysFileGroup2005. A release that needs
        /// a different layout would need its own case before the default.
        /// </summary>
        public OfflineDataTable SysFilegroups {get {
                if (m_sysFilegroups == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_sysFilegroups = LoadTable(m_dataSource,  "[dbo].[sysfilegroups]");
                            break;
                        default:
                            m_sysFilegroups = LoadSysFileGroup2005();
                            break;
                    }
                }
                return m_sysFilegroups;
            }
        }

        /// <summary>
        /// There is no version switch, so LoadSysPartitionSchemas2005 runs for whatever Version the
        /// data source reports.
        /// </summary>
        public OfflineDataTable SysPartitionSchemas2005 {get {
                if (m_sysPartitionSchemas2005 == null) {
                    m_sysPartitionSchemas2005 = LoadSysPartitionSchemas2005();
                }
                return m_sysPartitionSchemas2005;
            }
        }

        /// <summary>
        /// Like SysPartitionSchemas2005, this table comes from a single 2005 loader regardless of
        /// Version and is cached in m_sysDataSpaces2005.
        /// </summary>
        public OfflineDataTable SysDataSpaces2005 {get {
                if (m_sysDataSpaces2005 == null)
                {
                    m_sysDataSpaces2005 = LoadSysDataSpaces2005();
                }
                return m_sysDataSpaces2005;
            }
        }

        /// <summary>
        /// SysXmlSchemaCollections2005 view
        /// </summary>
        public OfflineDataTable SysXmlSchemaCollections2005 {get {
                // Filled from LoadSysXmlSchemaCollections2005 with no version check. A null result
                // leaves the field empty, so the loader runs again on the next read.
                if (m_sysXmlSchemaCollections2005 == null) {
                    m_sysXmlSchemaCollections2005 = LoadSysXmlSchemaCollections2005();
                }
                return m_sysXmlSchemaCollections2005;
            }
        }

        /// <summary>
        /// SysCertificates2005 view
        /// </summary>
        public OfflineDataTable SysCertificates2005 {get {
                // Cached after the first non-null load. This follows the same one-loader pattern
                // as the neighbouring 2005 views and does not depend on Version.
                if (m_sysCertificates2005 == null) {
                    m_sysCertificates2005 = LoadSysCertificates2005();
                }
                return m_sysCertificates2005;
            }
        }

        /// <summary>
        /// SysAsymmetricKeys2005 view
        /// </summary>
        public OfflineDataTable SysAsymmetricKeys2005 {get {
                // Asymmetric keys come from one 2005 loader for every Version and are kept in
                // m_sysAsymmetricKeys2005.
                if (m_sysAsymmetricKeys2005 == null) {
                    m_sysAsymmetricKeys2005 = LoadSysAsymmetricKeys2005();
                }
                return m_sysAsymmetricKeys2005;
            }
        }

        /// <summary>
        /// SysSymmetricKeys2005 view
        /// </summary>
        public OfflineDataTable SysSymmetricKeys2005 {get {
                // Symmetric keys use the same lazy, version-independent load as the asymmetric
                // keys above.
                if (m_sysSymmetricKeys2005 == null) {
                    m_sysSymmetricKeys2005 = LoadSysSymmetricKeys2005();
                }
                return m_sysSymmetricKeys2005;
            }
        }

        /// <summary>
        /// SysEventNotifications2005 view
        /// </summary>
        public OfflineDataTable SysEventNotifications2005 {get {
                // LoadSysEventNotifications2005 runs only while m_sysEventNotifications2005 is
                // null.
                if (m_sysEventNotifications2005 == null) {
                    m_sysEventNotifications2005 = LoadSysEventNotifications2005();
                }
                return m_sysEventNotifications2005;
            }
        }

        /// <summary>
        /// Here the split is at 2005 rather than 2000. Sql2005 has its own loader, and every other
        /// Version, Sql2000 included, falls to LoadSysEvents2008_2012. For example, a data source
        /// reporting Sql2019 reads through the 2008_2012 loader.
        /// </summary>
        public OfflineDataTable SysEvents {get {
                if (m_sysEvents == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2005:
                            m_sysEvents = LoadSysEvents2005();
                            break;
                        default:
                            m_sysEvents = LoadSysEvents2008_2012();
                            break;
                    }
                }
                return m_sysEvents;
            }
        }

        /// <summary>
        /// SysEventsNotificationEventTypes2005 View
        /// </summary>
        public OfflineDataTable SysEventNotificationEventTypes {get {
                // Three loaders cover 2005, 2008/2008R2 and 2012 through 2019. With no default
                // branch, any other Version such as Sql2000 assigns nothing, so the getter returns
                // null and the switch runs again on every later read.
                if (m_sysEventNotificationEventTypes == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2005:
                            m_sysEventNotificationEventTypes = LoadSysEventNotificationEventTypes2005();
                            break;
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                            m_sysEventNotificationEventTypes = LoadSysEventNotificationEventTypes2008();
                            break;
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            m_sysEventNotificationEventTypes = LoadSysEventNotificationEventTypes2012();
                            break;
                    }
                }
                return m_sysEventNotificationEventTypes;
            }
        }

        /// <summary>
        /// SysAssemblies2005 View
        /// </summary>
        public OfflineDataTable SysAssemblies2005 {get {
                // Assemblies are loaded once by the 2005 loader for every Version.
                if (m_sysAssemblies2005 == null) {
                    m_sysAssemblies2005 = LoadSysAssemblies2005();
                }
                return m_sysAssemblies2005;
            }
        }

        /// <summary>
        /// SysAssemblyFiles View
        /// </summary>
        public OfflineDataTable SysAssemblyFiles2005 {get {
                // The loader named for 2005, 2008 and 2012 serves every Version, and its table is
                // cached in m_sysAssemblyFiles2005.
                if (m_sysAssemblyFiles2005 == null) {
                    m_sysAssemblyFiles2005 = LoadSysAssemblyFiles2005_2008_2012();
                }
                return m_sysAssemblyFiles2005;
            }
        }

        /// <summary>
        /// SysAssemblyModules2005 View
        /// </summary>
        public OfflineDataTable SysAssemblyModules2005 {get {
                // Assembly modules are loaded lazily by a single 2005 loader.
                if (m_sysAssemblyModules2005 == null) {
                    m_sysAssemblyModules2005 = LoadSysAssemblyModules2005();
                }
                return m_sysAssemblyModules2005;
            }
        }

        /// <summary>
        /// SysTriggers2005 View
        /// </summary>
        public OfflineDataTable SysTriggers2005 {get {
                // Triggers come from LoadSysTriggers2005 for every Version. The per-version split
                // for trigger events is handled separately in SysTriggerEvents.
                if (m_sysTriggers2005 == null) {
                    m_sysTriggers2005 = LoadSysTriggers2005();
                }
                return m_sysTriggers2005;
            }
        }

        /// <summary>
        /// Sql2005 has its own loader. All other Version values, including Sql2000 and releases
        /// after 2014, use LoadSysTriggerEvents2008_2012_2014.
        /// </summary>
        public OfflineDataTable SysTriggerEvents {get {
                if (m_sysTriggerEvents == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2005:
                            m_sysTriggerEvents = LoadSysTriggerEvents2005();
                            break;
                        default:
                            m_sysTriggerEvents = LoadSysTriggerEvents2008_2012_2014();
                            break;
                    }
                }
                return m_sysTriggerEvents;
            }
        }

        /// <summary>
        /// SysSynonyms2005 View
        /// </summary>
        public OfflineDataTable SysSynonyms2005 {get {
                // Synonyms are loaded once with no version check.
                if (m_sysSynonyms2005 == null) {
                    m_sysSynonyms2005 = LoadSysSynonyms2005();
                }
                return m_sysSynonyms2005;
            }
        }

        /// <summary>
        /// SysServiceContractUsages2005 View
        /// </summary>
        public OfflineDataTable SysServiceContractUsages2005 {get {
                // Service contract usages follow the same null-check-then-load pattern with a
                // single 2005 loader.
                if (m_sysServiceContractUsages2005 == null) {
                    m_sysServiceContractUsages2005 = LoadSysServiceContractUsages2005();
                }
                return m_sysServiceContractUsages2005;
            }
        }

        /// <summary>
        /// SysRemoteServiceBindings2005 View
        /// </summary>
        public OfflineDataTable SysRemoteServiceBindings2005 {get {
                // Remote service bindings are cached in m_sysRemoteServiceBindings2005 after the
                // first non-null load.
                if (m_sysRemoteServiceBindings2005 == null) {
                    m_sysRemoteServiceBindings2005 = LoadSysRemoteServiceBindings2005();
                }
                return m_sysRemoteServiceBindings2005;
            }
        }

        /// <summary>
        /// SysCheckConstraints2005 View
        /// </summary>
        public OfflineDataTable SysCheckConstraints2005 {get {
                // Check constraints are loaded lazily by the 2005 loader, whatever Version is
                // reported.
                if (m_sysCheckConstraints2005 == null) {
                    m_sysCheckConstraints2005 = LoadSysCheckConstraints2005();
                }return m_sysCheckConstraints2005;
            }
        }

        /// <summary>
        /// SysDefaultConstraints2005 View
        /// </summary>
        public OfflineDataTable SysDefaultConstraints2005 {get {
                // Default constraints use the same pattern as check constraints, with their own
                // backing field.
                if (m_sysDefaultConstraints2005 == null) {
                    m_sysDefaultConstraints2005 = LoadSysDefaultConstraints2005();
                }
                return m_sysDefaultConstraints2005;
            }
        }

        /// <summary>
        /// SysContractMessageUsages2005
        /// </summary>
        public OfflineDataTable SysContractMessageUsages2005 {get {
                // Contract message usages come from one loader and are reused on later reads.
                if (m_sysContractMessageUsages2005 == null) {
                    m_sysContractMessageUsages2005 = LoadSysContractMessageUsages2005();
                }
                return m_sysContractMessageUsages2005;
            }
        }

        /// <summary>
        /// SysForeignKeys2005
        /// </summary>
        public OfflineDataTable SysForeignKeys2005 {get {
                // Foreign keys are cached separately from their columns, so reading this property
                // does not load SysForeignKeyColumns2005.
                if (m_sysForeignKeys2005 == null) {
                    m_sysForeignKeys2005 = LoadSysForeignKeys2005();
                }
                return m_sysForeignKeys2005;
            }
        }

        /// <summary>
        /// SysForeignKeyColumns2005 view
        /// </summary>
        public OfflineDataTable SysForeignKeyColumns2005 {get {
                // Foreign key columns have their own lazy load, independent of SysForeignKeys2005.
                if (m_sysForeignKeyColumns2005 == null) {
                    m_sysForeignKeyColumns2005 = LoadSysForeignKeyColumns2005();
                }
                return m_sysForeignKeyColumns2005;
            }
        }

        /// <summary>
        /// Sql2000 reads [dbo].[sysfulltextcatalogs] by name. Every other Version goes through
        /// LoadSysFulltextCatalogs2005.
        /// </summary>
        public OfflineDataTable SysFulltextCatalogs {get {if (m_sysFulltextCatalogs == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_sysFulltextCatalogs = LoadTable(m_dataSource,  "[dbo].[sysfulltextcatalogs]");
                            break;
                        default:
                            m_sysFulltextCatalogs = LoadSysFulltextCatalogs2005();
                            break;
                    }
                }

                return m_sysFulltextCatalogs;
            }
        }

        /// <summary>
        /// For Sql2008 and Sql2008R2 the loader's return value is not cached directly: GetResult is
        /// called on it, and that result is stored. Sql2000 and any Version not listed match no
        /// case and leave m_sysFulltextIndexes null.
        /// </summary>
        public OfflineDataTable SysFulltextIndexes { get {if (m_sysFulltextIndexes == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2005:
                            m_sysFulltextIndexes = LoadSysFulltextIndexes2005();
                            break;
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                            m_sysFulltextIndexes = LoadSysFulltextIndexes2008().GetResult();
                            break;
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            m_sysFulltextIndexes = LoadSysFulltextIndexes2012();
                            break;
                    }
                }
                return m_sysFulltextIndexes;
            }
        }

        /// <summary>
        /// SysFulltextStopWords2008.
        /// </summary>
        public OfflineDataTable SysFulltextStopWords2008 {get {if (sysFulltextStopWords2008 == null) {
                    // Stop words come from the 2008 loader without a Version check. The backing
                    // field sysFulltextStopWords2008 has no m_ prefix, unlike most fields here.
                    sysFulltextStopWords2008 = LoadSysFulltextStopwords2008();
                }
                return sysFulltextStopWords2008;
            }
        }

        /// <summary>
        /// 2005 through 2008R2 share the 2005 loader, and 2012 through 2019 share the 2012 loader.
        /// With no default branch, Sql2000 and unlisted values return null.
        /// </summary>
        public OfflineDataTable SysFulltextIndexColumns {get {if (m_sysFulltextIndexColumns == null) {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2005:
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                            m_sysFulltextIndexColumns = LoadSysFulltextIndexColumns2005();
                            break;
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            m_sysFulltextIndexColumns = LoadSysFulltextIndexColumns2012();
                            break;
                    }
                }
                return m_sysFulltextIndexColumns;
            }
        }

        /// <summary>
        /// SysXmlIndexes2005 View
        /// </summary>
        public OfflineDataTable SysXmlIndexes2005 {get {
                // XML indexes are loaded once by the 2005 loader.
                if (m_sysXmlIndexes2005 == null) {
                    m_sysXmlIndexes2005 = LoadSysXmlIndexes2005();
                }
                return m_sysXmlIndexes2005;
            }
        }

        /// <summary>
        /// SysNumberedProcedures2005 View
        /// </summary>
        public OfflineDataTable SysNumberedProcedures2005 {get {
                // Numbered procedures have their own cached table, filled on first read.
                if (m_sysNumberedProcedures2005 == null) {
                    m_sysNumberedProcedures2005 = LoadSysNumberedProcedures2005();
                }
                return m_sysNumberedProcedures2005;
            }
        }

        /// <summary>
        /// SysParameters View
        /// </summary>
        public OfflineDataTable SysParameters2005 {get {
                // The loader named for 2005, 2008 and 2012 runs for every Version, and the result
                // is kept in m_sysParameters2005.
                if (m_sysParameters2005 == null) {
                    m_sysParameters2005 = LoadSysParameters2005_2008_2012();
                }
                return m_sysParameters2005;
            }
        }

        /// <summary>
        /// SysSqlModules2005 View
        /// </summary>
        public OfflineDataTable SysSqlModules {get {if (m_sysSqlModules == null) {
                    // On Sql2000 the table is built by LoadSysComments2000, while every later
                    // Version uses LoadSysSqlModules2005_2014. Callers read one property whichever
                    // loader fills it.
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysSqlModules = LoadSysComments2000();
                            break;
                        default:
                            m_sysSqlModules = LoadSysSqlModules2005_2014();
                            break;
                    }
                }
                return m_sysSqlModules;
            }
        }

        /// <summary>
        /// Server principals are loaded lazily with no version switch.
        /// </summary>
        public OfflineDataTable SysServerPrincipals2005 {get {
                if (m_sysServerPrincipals2005 == null)
                {
                    m_sysServerPrincipals2005 = LoadSysServerPrincipals2005();
                }
                return m_sysServerPrincipals2005;
            }
        }

        /// <summary>
        /// SysCredentials2005 View
        /// </summary>
        public OfflineDataTable SysCredentials2005 {get {
                // Credentials are cached in m_sysCredentials2005 after the first non-null load.
                if (m_sysCredentials2005 == null)
                {
                    m_sysCredentials2005 = LoadSysCredentials2005();
                }
                return m_sysCredentials2005;
            }
        }

        /// <summary>
        /// SysExtendedProperties View
        /// </summary>
        public OfflineDataTable SysExtendedProperties {get {if (m_sysExtendedProperties == null) {
                    // Sql2000 reads [dbo].[sysproperties] directly by name. Other versions use
                    // LoadSysExtendedProperties, whose name carries no version. This cache is
                    // separate from the ExtendedProperties property further down.
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_sysExtendedProperties = LoadTable(m_dataSource,  "[dbo].[sysproperties]");
                            break;
                        default:
                            m_sysExtendedProperties = LoadSysExtendedProperties();
                            break;
                    }
                }
                return m_sysExtendedProperties;
            }
        }

        /// <summary>
        /// SysRegisteredSearchPropertyLists2012 View
        /// </summary>
        public OfflineDataTable SysRegisteredSearchPropertyLists2012 { get {if (sysRegisteredSearchPropertyLists2012 == null) {
                    // Search property lists come from the 2012 loader without checking Version.
                    // The backing field has no m_ prefix.
                    sysRegisteredSearchPropertyLists2012 = LoadSysRegisteredSearchPropertyLists2012();
                }
                return sysRegisteredSearchPropertyLists2012;
            }
        }
        
        /// <summary>
        /// SysRegisteredSearchProperties2012 View
        /// </summary>
        public OfflineDataTable SysRegisteredSearchProperties2012 {get {if (sysRegisteredSearchProperties2012 == null) {
                    // Registered search properties are loaded once and cached apart from the
                    // property lists above.
                    sysRegisteredSearchProperties2012 = LoadSysRegisteredSearchProperties2012();
                }return sysRegisteredSearchProperties2012;
            }
        }

        /// <summary>
        /// SysSequences2012 View
        /// </summary>
        public OfflineDataTable SysSequences2012 {
            // Null-coalescing form of the same lazy load: if sysSequences2012 is null, the
            // assignment runs and its value is returned. A null result is returned as is and
            // retried next time.
            get {return sysSequences2012 ?? (sysSequences2012 = LoadSysSequences2012()); }
        }

        /// <summary>
        /// SysCryptographicProviders2008 View
        /// </summary>
        internal OfflineDataTable SysCryptographicProviders2008 {get {if (sysCryptographicProviders2008 == null) {
                    // Cryptographic providers come from the 2008 loader on first read. This
                    // property is internal, like the raw tables at the top.
                    sysCryptographicProviders2008 = LoadSysCryptographicProviders2008();
                }

                return sysCryptographicProviders2008;
            }
        }

        /// <summary>
        /// SysFileTables View
        /// </summary>
        public OfflineDataTable SysFileTables {
            // Uses the same ?? form as SysSequences2012 but with no version check, unlike
            // FileTablesList, which loads only for 2012 and later.
            get {return sysFileTables ?? (sysFileTables = LoadSysFileTables()); }
        }

        /// <summary>
        /// Objects metadata
        /// </summary>
        public OfflineDataTable Objects {
            // Passes true to the version's objects loader. ObjectsMetadata below passes false to
            // the same loaders and caches in its own field, so reading one never fills or reuses
            // the other.
            get { if (m_objects == null) {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_objects = LoadObjectsMetadata2000(true);
                            break;
                        default:
                            m_objects = LoadObjectsMetadata2005(true);
                            break;
                    }
                }
                return m_objects;
            }
        }

/// <summary>
        /// Objects metadata - without text column
        /// </summary>
        public OfflineDataTable ObjectsMetadata
        {
            get
            {
                // Kept in m_objectsMetadata, separate from m_objects, so the two flag values give
                // two independently loaded tables. Reading both runs the loader twice.
                if (m_objectsMetadata == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_objectsMetadata = LoadObjectsMetadata2000(false);
                            break;
                        default:
                            m_objectsMetadata = LoadObjectsMetadata2005(false);
                            break;
                    }
                }
                return m_objectsMetadata;
            }
        }

        /// <summary>
        /// Gets table columns metadata
        /// </summary>
        public OfflineDataTable TableColumns {
            // m_tableColumns2005 holds the result for every version, Sql2000 included, whichever
            // loader matched at first read.
            get { if (m_tableColumns2005 == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_tableColumns2005 = LoadTableColumns2000();
                            break;
                        default:
                            m_tableColumns2005 = LoadTableColumns2005();
                            break;
                    }
                }
                return m_tableColumns2005;
            }
        }

        /// <summary>
        /// Gets tables metadata
        /// </summary>
        public OfflineDataTable Tables {get {if (m_tables == null) {
                    // Sql2000 uses LoadTables2000. Every other Version, including releases newer
                    // than 2016, uses the loader named for 2005 through 2016.
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_tables = LoadTables2000();
                            break;
                        default:
                            m_tables = LoadTables2005_2008_2012_2014_2016();
                            break;
                    }
                }
                return m_tables;
            }
        }

        public OfflineDataTable CDCTables {
            get
            {
                // Only the seven listed Version values, 2008 through 2019, call LoadCdcTables2008.
                // Sql2000, Sql2005 and any unlisted value assign nothing and return null,
                // repeating the check on each read.
                if (cdctables == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            cdctables = LoadCdcTables2008();
                            break;
                    }
                }
                return cdctables;
            }
        }

        public OfflineDataTable CDCColumns
        {
            get
            {
                // Uses the same version list as CDCTables, so on any release where CDCTables is
                // null, CDCColumns is null too.
                if (cdccolumns == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            cdccolumns = LoadCdcColumns2008();
                            break;
                    }
                }
                return cdccolumns;
            }
        }

        /// <summary>
        /// Gets indexes metadata
        /// </summary>
        public OfflineDataTable Indexes {get {if (m_indexes == null) {
                    // 10.0 and 10.5 share the 2008 index loader, and 11.0 and 12.0 the 2014 one.
                    // Every version not named here falls to the 2016 loader in the default branch.
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_indexes = LoadIndexes2000();
                            break;
                        case SqlServerVersion.Sql2005:
                            m_indexes = LoadIndexes2005();
                            break;
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                            m_indexes = LoadIndexes2008();
                            break;
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                            m_indexes = LoadIndexes2014();
                            break;
                        // The first matching case decides the loader. For example, Sql2017 matches
                        // no case label and reaches LoadIndexes2016 here.
                        default:
                            m_indexes = LoadIndexes2016();
                            break;
                    }
                }
                return m_indexes;
            }
        }

        /// <summary>
        /// Gets filegroups metadata
        /// </summary>
        public OfflineDataTable FileGroups {get {if (m_filegroups == null) {
                    // Distinct from SysFilegroups above: this property uses the FileGroups loaders
                    // and its own m_filegroups field, so the two are loaded and cached separately.
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_filegroups = LoadFileGroups2000();
                            break;
                        default:
                            m_filegroups = LoadFileGroups2005();
                            break;
                    }
                }
                return m_filegroups;
            }
        }

        /// <summary>
        /// Gets partition schemes metadata
        /// </summary>
        public OfflineDataTable PartitionSchemas {
            // Partition schemes come from one 2005 loader for every Version and are cached apart
            // from SysPartitionSchemas2005.
            get { if (m_partitionSchemas == null) {
                    m_partitionSchemas = LoadPartitionSchemas2005();
                }
                return m_partitionSchemas;
            }
        }

        /// <summary>
        /// Gets index keys metadata
        /// </summary>
        public OfflineDataTable IndexKeys {get {if (m_indexKeys == null) {
                    // Index keys split only at Sql2000. All later versions share
                    // LoadIndexKeys2005.
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_indexKeys = LoadIndexKeys2000();
                            break;
                        default:
                            m_indexKeys = LoadIndexKeys2005();
                            break;
                    }
                }
                return m_indexKeys;
            }
        }

        /// <summary>
        /// Gets sub objects metadata
        /// </summary>
        public OfflineDataTable SubObjects {
            // Both branches call a loader whose name contains 2000: Sql2000 uses
            // LoadSubObjects2000For2000, and every other Version uses LoadSubObjects2000For2005.
            get { if (subObjects == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            subObjects = LoadSubObjects2000For2000();
                            break;
                        default:
                            subObjects = LoadSubObjects2000For2005();
                            break;
                    }
                }
                return subObjects;
            }
        }

        /// <summary>
        /// Gets extended properties metadata
        /// </summary>
        public OfflineDataTable ExtendedProperties {
            // Cached in m_extendedProperties, apart from SysExtendedProperties, so the two
            // properties load independently even on the same data source.
            get {if (m_extendedProperties == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_extendedProperties = LoadExtendedProperties2000();
                            break;
                        default:
                            m_extendedProperties = LoadExtendedProperties2005();
                            break;
                    }
                }
                return m_extendedProperties;
            }
        }

        /// <summary>
        /// Gets schemes matadata
        /// </summary>
        public OfflineDataTable Schemas {
            // Schemas are loaded by the 2005 loader with no version switch.
            get { if (m_schemas == null) {
                    m_schemas = LoadSchemas2005();
                }
                return m_schemas;
            }
        }

        /// <summary>
        /// Gets data spaces matadata
        /// </summary>
        public OfflineDataTable DataSpaces
        {
            get
            {
                // Filled by LoadDataSpaces2005 and stored separately from SysDataSpaces2005.
                if (m_dataSpaces == null)
                {
                    m_dataSpaces = LoadDataSpaces2005();
                }
                return m_dataSpaces;
            }
        }

        /// <summary>
        /// Gets xml schema collections data
        /// </summary>
        public OfflineDataTable XmlSchemaCollections
        {
            get
            {
                // Cached apart from SysXmlSchemaCollections2005, which uses a different loader.
                if (m_xmlSchemaCollections == null)
                {
                    m_xmlSchemaCollections = LoadXmlSchemaCollections2005();
                }
                return m_xmlSchemaCollections;
            }
        }

        /// <summary>
        /// Gets type metadata
        /// </summary>
        public OfflineDataTable Types {
            // Types split at Sql2000, and every later Version uses LoadTypes2005.
            get { if (m_types == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_types = LoadTypes2000();
                            break;
                        default:
                            m_types = LoadTypes2005();
                            break;
                    }
                }
                return m_types;
            }
        }
        
        /// <summary>
        /// Gets objects bodies
        /// </summary>
        public OfflineDataTable Bodies {
            // Sql2000 passes false to LoadBodies2000, while the 2005 loader takes no argument.
            get { if (m_bodies == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2000:
                            m_bodies = LoadBodies2000(false);
                            break;
                        default:
                            m_bodies = LoadBodies2005();
                            break;
                    }
                }
                return m_bodies;
            }
        }

        /// <summary>
        /// Encrypted objects split at Sql2000 like the other 2000/2005 pairs, and the result is
        /// cached in m_encryptedObjects.
        /// </summary>
        public OfflineDataTable EncryptedObjects {get {if (m_encryptedObjects == null) {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_encryptedObjects = LoadEncryptedObjects2000();
                            break;
                        default:
                            m_encryptedObjects = LoadEncryptedObjects2005();
                            break;
                    }
                }
                return m_encryptedObjects;
            }
        }

        /// <summary>
        /// Loads only for 2012 through 2019. Earlier or unlisted Version values return null each
        /// time and re-run the switch.
        /// </summary>
        public OfflineDataTable FileTablesList {get {if (m_fileTablesList == null) {
                    switch (m_dataSource.Version) {
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            m_fileTablesList = LoadFileTableList2012();
                            break;
                    }
                }
                return m_fileTablesList;
            }
        }
        
        public OfflineDataTable MemoryOptimizedTablesList {
            get
            {
                // Starts at 2014 rather than 2012: for Sql2012 and earlier no case matches and the
                // property returns null.
                if (m_memoryOptimizedTablesList == null) {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            m_memoryOptimizedTablesList = LoadMemoryOptimizedTableList2014();
                            break;
                    }
                }
                return m_memoryOptimizedTablesList;
            }
        }
        
        public OfflineDataTable ExternalDataSources {
            get
            {
                // No version switch: the 2016 loader is called for any Version the data source
                // reports.
                if (m_externalDataSources == null) {
                    m_externalDataSources = LoadExternalDataSources2016();
                }

                return m_externalDataSources;
            }
        }

        public OfflineDataTable ExternalFileFormats {
            get {
                // External file formats follow the same version-independent 2016 load.
                if (m_externalFileFormats == null)
                {
                    m_externalFileFormats = LoadExternalFileFormats2016();
                }
                return m_externalFileFormats;
            }
        }

        public OfflineDataTable ExternalTables {
            get {
                // External tables are loaded once by the 2016 loader and reused.
                if (m_externalTables == null)
                {
                    m_externalTables = LoadExternalTables2016();
                }
                return m_externalTables;
            }
        }
        
        public OfflineDataTable SecurityPolicies
        {
            get
            {
                // The loader receives a newly constructed SecurityPolicy2016 instance. It is
                // created only on a read that finds the field null.
                if (m_securityPolicies == null)
                {
                    m_securityPolicies = Load2016SecurityPoliciesTables(new SecurityPolicy2016());
                }
                return m_securityPolicies;
            }

        }

        public OfflineDataTable SecurityPolicyPredicates {
            get
            {
                // As with SecurityPolicies, a fresh SecurityPolicyPredicate2016 is passed to the
                // loader on each attempt while the field is null.
                if (m_securityPolicyPredicates == null)
                {
                    m_securityPolicyPredicates = Load2016SecurityPolicyPredicatesTables(new SecurityPolicyPredicate2016());
                }
                return m_securityPolicyPredicates;
            }
        }

        public OfflineDataTable ExternalResourcePools {
            get
            {
                // A new ExternalResourcePool2016 is passed to Load2016ExternalResTables on the
                // first read, and the result is cached.
                if (m_externalResourcePools == null)
                {
                    m_externalResourcePools = Load2016ExternalResTables(new ExternalResourcePool2016());
                }
                return m_externalResourcePools;
            }
        }
        
        public OfflineDataTable ExternalResourcePoolAffinities {
            get
            {
                // Pool affinities get their own loader and a new ExternalResourcePoolAffinity2016
                // instance, and they are cached apart from ExternalResourcePools.
                if (m_externalResourcePoolAffinities == null)
                {
                    m_externalResourcePoolAffinities = Load2016ExternalResAffinityTables(new ExternalResourcePoolAffinity2016());
                }
                return m_externalResourcePoolAffinities;
            }
        }

        public OfflineDataTable DatabaseScopedCredentials
        {
            get
            {
                // A new DatabaseScopedCredential2016 is passed to the loader without a Version
                // check. The table is stored in m_databaseScopedCredentials.
                if (m_databaseScopedCredentials == null)
                {
                    m_databaseScopedCredentials = Load2016DatabaseScopedCredentialsTables(new DatabaseScopedCredential2016());
                }
                return m_databaseScopedCredentials;
            }
        }
    }
}
