/*
 * Holds one data source and a large set of catalog tables, each loaded the first time its property
 * is read and kept in a field so later reads reuse it. Every getter follows the same path: test
 * its backing field for null, call a Load method, and return the cached table. Many getters choose
 * the Load method by the SQL Server version that the data source reports, with a switch or an
 * ordered comparison. Several pairs of properties, such as Partitions and SysPartitions, have
 * separate fields and loaders, so filling one never fills the other. The data source is the only
 * state set at construction.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Engine;


namespace SelsaRen.Common.OfflineMetadata
{
    /// <summary>
    /// Represents catalog sys views.
    /// </summary>
    /// <typeparam name="TDataSource">The type of the offline metadata access data source.</typeparam>
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// The four index constants have the distinct values 1 through 4, so code that matches on
        /// them can tell each case apart; keep them distinct if any of them is changed.
        /// </summary>
        private const int GEOMETRY_INDEX = 1;
        private const int GEOGRAPHY_INDEX = 2;
        private const int GEOMETRY_AUTO_INDEX = 3;
        private const int GEOGRAPHY_AUTO_INDEX = 4;

        private const string USER_ASYMMETRIC_KEY_TYPE = "K";
        private const string USER_ON_CERTIFICATE_TYPE = "C";

        /// <summary>
        /// Set once in the constructor and never replaced. Every version-dependent getter reads its
        /// Version when it loads, so all tables cached by one instance reflect the same data
        /// source.
        /// </summary>
        private readonly TDataSource m_dataSource;

        /// <summary>
        /// Each cached table starts null and is assigned by its property getter on the first read.
        /// If a loader returns null, the field stays null and the next read calls the loader again,
        /// so a table only counts as cached once it is non-null.
        /// </summary>
        private OfflineDataTable m_sysSingleObjRefs2005;
        private OfflineDataTable m_sysIdxStats2005;
        private OfflineDataTable m_sysBinObjs;
        private OfflineDataTable m_sysClsObjs;
        private OfflineDataTable m_sysObjValuesStringDefinition2005;
        private OfflineDataTable m_sysObjValuesByteDefinition2005;
        private OfflineDataTable m_sysMultiObjRefs2005;
        private OfflineDataTable m_sysSchOjs2005;
        private OfflineDataTable m_sysQNames;
        private OfflineDataTable m_sysBinSubObjs2008;
        private OfflineDataTable m_sysServerPrincipals2005;
        private OfflineDataTable m_sysCredentials2005;
        private OfflineDataTable m_sysColumns;
        private OfflineDataTable m_sysComputedColumns2005;
        private OfflineDataTable m_sysDatabasePrincipals;
        private OfflineDataTable m_sysDataSpaces2005;
        private OfflineDataTable m_sysExtendedProperties;
        private OfflineDataTable m_sysFilegroups;
        private OfflineDataTable m_sysIndexes;
        private OfflineDataTable m_sysIndexColumns;
        private OfflineDataTable m_sysObjectDefinitions2005;
        private OfflineDataTable m_sysObjects;
        private OfflineDataTable m_sysPartitions;
        private OfflineDataTable m_sysPartitionSchemas2005;
        private OfflineDataTable m_sysSchemas2005;
        private OfflineDataTable m_sysSqlModules;
        private OfflineDataTable m_sysStatistics;
        private OfflineDataTable m_sysTables2005;
        private OfflineDataTable m_sysTypes;
        private OfflineDataTable m_sysXmlSchemaCollections2005;
        private OfflineDataTable m_sysServiceQueues;
        private OfflineDataTable m_sysCertificates2005;
        private OfflineDataTable m_sysSymmetricKeys2005;
        private OfflineDataTable m_sysEventNotifications2005;
        private OfflineDataTable m_sysEvents;
        private OfflineDataTable m_sysEventNotificationEventTypes;
        private OfflineDataTable m_sysAssemblyFiles2005;
        private OfflineDataTable m_sysAssemblyModules2005;
        private OfflineDataTable m_sysRoutes2005;
        private OfflineDataTable m_sysTriggers2005;
        private OfflineDataTable m_sysTriggerEvents;
        private OfflineDataTable m_sysServices2005;
        private OfflineDataTable m_sysContracts2005;
        private OfflineDataTable m_sysMessageTypes2005;
        private OfflineDataTable m_sysSynonyms2005;
        private OfflineDataTable m_sysServiceContractUsages2005;
        private OfflineDataTable m_sysRemoteServiceBindings2005;
        private OfflineDataTable m_sysCheckConstraints2005;
        private OfflineDataTable m_sysDefaultConstraints2005;
        private OfflineDataTable m_sysPartitionFunctions2005;
        private OfflineDataTable m_sysPartitionParameters2005;
        private OfflineDataTable m_sysContractMessageUsages2005;
        private OfflineDataTable m_sysForeignKeys2005;
        private OfflineDataTable m_sysForeignKeyColumns2005;
        private OfflineDataTable m_sysFulltextCatalogs;
        private OfflineDataTable m_sysFulltextIndexes;
        private OfflineDataTable m_sysFulltextIndexColumns;
        private OfflineDataTable m_sysXmlIndexes2005;
        private OfflineDataTable m_sysPermissions;
        private OfflineDataTable m_sysNumberedProcedures2005;
        private OfflineDataTable m_sysParameters2005;
        private OfflineDataTable m_sysPartitionColumns2005;
        private OfflineDataTable m_sysRoleMembers;
        private OfflineDataTable m_sysPartitionFunctionsValues2005;
        private OfflineDataTable m_sysXmlComponents;
        private OfflineDataTable m_sysXmlSchemaComponentPlacements;
        private OfflineDataTable m_sysXmlSchemaFacets;
        private OfflineDataTable m_sysXmlSchemaWildcardNamespaces;
        private OfflineDataTable m_sysDatabaseFiles;
        private OfflineDataTable m_sysAssemblies2005;
        private OfflineDataTable m_sysAsymmetricKeys2005;
        private OfflineDataTable sysFunctionOrderColumns2008;
        private OfflineDataTable sysFulltextStopList2008;
        private OfflineDataTable sysCryptographicProviders2008;
        private OfflineDataTable sysFulltextStopWords2008;
        private OfflineDataTable sysSpatialIndexes2008;
        private OfflineDataTable sysSpatialIndexTessellations2008;
        private OfflineDataTable sysIdentityColumns2008;
        private OfflineDataTable sysRegisteredSearchPropertyLists2012;
        private OfflineDataTable sysRegisteredSearchProperties2012;
        private OfflineDataTable sysSequences2012;
        private OfflineDataTable sysFileTables;

        private OfflineDataTable m_sysExternalDataSources;
        private OfflineDataTable m_sysExternalFileFormats;
        private OfflineDataTable m_sysExternalTables;
        private OfflineDataTable m_sysMaskedColumns;
        private OfflineDataTable m_credentials;
        private OfflineDataTable m_bodies;
        private OfflineDataTable m_encryptedObjects;
        private OfflineDataTable m_fileTablesList;
        private OfflineDataTable m_memoryOptimizedTablesList;
        private OfflineDataTable m_dataSpaces;
        private OfflineDataTable m_extendedProperties;
        private OfflineDataTable m_filegroups;
        private OfflineDataTable m_indexes;
        private OfflineDataTable m_indexKeys;
        private OfflineDataTable m_objects;
        private OfflineDataTable m_objectsMetadata;
        private OfflineDataTable m_partitionSchemas;
        private OfflineDataTable m_schemas;
        private OfflineDataTable m_tableColumns2005;
        private OfflineDataTable m_tables;
        private OfflineDataTable m_types;
        private OfflineDataTable m_xmlSchemaCollections;
        private OfflineDataTable m_symmetricKeys;
        private OfflineDataTable m_eventNotifications;
        private OfflineDataTable m_eventTypesForNotifications;
        private OfflineDataTable m_remoteServiceBindings;
        private OfflineDataTable m_serviceContractUsages;
        private OfflineDataTable m_synonyms;
        private OfflineDataTable m_assemblyFiles;
        private OfflineDataTable m_assemblies;
        private OfflineDataTable m_users;
        private OfflineDataTable m_assemblyModules;
        private OfflineDataTable m_triggerEvents;
        private OfflineDataTable m_routes;
        private OfflineDataTable m_queues;
        private OfflineDataTable m_services;
        private OfflineDataTable m_contracts;
        private OfflineDataTable m_ddlTriggers;
        private OfflineDataTable m_triggers;
        private OfflineDataTable m_messageTypes;
        private OfflineDataTable m_partitionFunctions;
        private OfflineDataTable m_checkConstraints;
        private OfflineDataTable m_defaultConstraints;
        private OfflineDataTable m_contractMessageUsages;
        private OfflineDataTable m_foreignKeys;
        private OfflineDataTable m_foreignKeyColumns;
        private OfflineDataTable m_fulltextCatalogs;
        private OfflineDataTable m_fulltextIndexes;
        private OfflineDataTable m_fulltextIndexColumns;
        private OfflineDataTable m_xmlIndexes;
        private OfflineDataTable m_permissions;
        private OfflineDataTable m_statistics;
        private OfflineDataTable m_numberedProcedures;
        private OfflineDataTable m_parameters;
        private OfflineDataTable m_partitionColumns;
        private OfflineDataTable m_roleMembers;
        private OfflineDataTable m_partitionFunctionsValues;
        private OfflineDataTable m_certificates;
        private OfflineDataTable m_asymmetricKeys;
        private OfflineDataTable m_views;
        private OfflineDataTable partitions;
        private OfflineDataTable functionOrderColumns;
        private OfflineDataTable fulltextStopList;
        private OfflineDataTable cdctables;
        private OfflineDataTable cdccolumns;
        private OfflineDataTable searchPropertyList2012;
        private OfflineDataTable searchProperties2012;
        private OfflineDataTable sequences2012;
        private OfflineDataTable m_externalDataSources;
        private OfflineDataTable m_externalFileFormats;
        private OfflineDataTable m_externalTables;
        private OfflineDataTable m_securityPolicies;
        private OfflineDataTable m_securityPolicyPredicates;
        private OfflineDataTable m_externalResourcePools;
        private OfflineDataTable m_externalResourcePoolAffinities;
        private OfflineDataTable m_databaseScopedCredentials;
        private OfflineDataTable m_xmlIndexNamespaces;
        private OfflineDataTable m_xmlIndexPaths;
        private bool useDecry;
        private bool useDecry2005;
        private OfflineDataTable sysConstraints2000;
        private OfflineDataTable sysReferences2000;
        private OfflineDataTable sysxlogins2000;
        private OfflineDataTable subObjects;
        private OfflineDataTable bodies_encrypted;
        private OfflineDataTable objects_count2000;

        /// <summary>
        /// Initializes a new instance of the <see cref="SysViews&lt;TDataSource&gt;"/> class.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        public SysViews(TDataSource dataSource)
        {
            // The data source is stored without a null check and nothing is loaded here, so
            // construction stays cheap. A null reference passed here surfaces on the first getter
            // that reads Version, not at construction.
            m_dataSource = dataSource;
        }

        /// <summary>
        /// Loads through LoadSysObjectDefinitions2005 for every version. This getter never reads
        /// m_dataSource.Version, so no version value can change which loader runs.
        /// </summary>
        public OfflineDataTable SysObjectDefinitions2005
        {
            get
            {
                // The null test is the only guard, so whatever the first successful load returns
                // is reused by every later read for the life of this instance.
                if (m_sysObjectDefinitions2005 == null)
                {
                    m_sysObjectDefinitions2005 = LoadSysObjectDefinitions2005();
                }

                return m_sysObjectDefinitions2005;
            }
        }

        /// <summary>
        /// Same lazy pattern with a single loader and no version switch: the first read calls
        /// LoadSysSchemas2005, and later reads return the stored table.
        /// </summary>
        public OfflineDataTable SysSchemas2005
        {
            get
            {
                if (m_sysSchemas2005 == null)
                {
                    m_sysSchemas2005 = LoadSysSchemas2005();
                }

                return m_sysSchemas2005;
            }
        }

        /// <summary>
        /// Sql2000 loads through LoadSysUsers2000. Every other version value, including any version
        /// not named anywhere in this class, reaches the default and uses the shared 2005-and-later
        /// principals loader.
        /// </summary>
        public OfflineDataTable SysDatabasePrincipals
        {
            get
            {
                if (m_sysDatabasePrincipals == null)
                {
                    // Version is read only while the field is still null. The cached table
                    // therefore keeps the shape chosen by the version seen at that first load.
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysDatabasePrincipals = LoadSysUsers2000();
                            break;
                        default:
                            m_sysDatabasePrincipals = LoadSysPrincipals2005_2008_2012_2016();
                            break;
                    }
                }

                return m_sysDatabasePrincipals;
            }
        }

        /// <summary>
        /// Maps each version to its own loader. For example, Sql2008R2 calls
        /// LoadSysIndexes2008(false, false), Sql2014 calls LoadSysIndexes2012(false), and Sql2005
        /// calls LoadSysIndexes2005(false).
        /// </summary>
        public OfflineDataTable SysIndexes
        {
            get
            {
                if (m_sysIndexes == null)
                {
                    // This switch has no default branch. A version outside the listed cases
                    // assigns nothing, so the getter returns null and runs the switch again on
                    // every later read.
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysIndexes = LoadSysIndexes2000();
                            break;
                        case SqlServerVersion.Sql2005:
                            m_sysIndexes = LoadSysIndexes2005(false);
                            break;
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                            m_sysIndexes = LoadSysIndexes2008(false, false);
                            break;
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            m_sysIndexes = LoadSysIndexes2012(false);
                            break;
                    }
                }

                return m_sysIndexes;
            }
        }

        /// <summary>
        /// Chooses the loader by ordered comparison rather than a switch. Sql2012, and any value
        /// ordered at or after it, uses LoadSysSpatialIndexes2012. Every value ordered before
        /// Sql2012 uses LoadSysSpatialIndexes2008.
        /// </summary>
        public OfflineDataTable SysSpatialIndexes2008
        {
            get
            {
                if (sysSpatialIndexes2008 == null)
                {
                    if (m_dataSource.Version >= SqlServerVersion.Sql2012)
                    {
                        sysSpatialIndexes2008 = LoadSysSpatialIndexes2012();
                    }
                    else
                    {
                        sysSpatialIndexes2008 = LoadSysSpatialIndexes2008();
                    }
                }

                return sysSpatialIndexes2008;
            }
        }

        /// <summary>
        /// One loader serves every version, because its name covers both the 2008 and 2012 layouts.
        /// The field is spelled differently from this property, so search for
        /// sysSpatialIndexTessellations2008 when tracing it.
        /// </summary>
        public OfflineDataTable SysSpatialIndexTesellations2008
        {
            get
            {
                if (sysSpatialIndexTessellations2008 == null)
                {
                    sysSpatialIndexTessellations2008 = LoadSysSpatialIndexTessellations2008_2012();
                }

                return sysSpatialIndexTessellations2008;
            }
        }

        /// <summary>
        /// Sql2000 builds this table from LoadSysIndexKeys2000. Every other version uses
        /// LoadSysIndexColumns2005, so callers get the same property name whichever catalog layout
        /// lies underneath.
        /// </summary>
        public OfflineDataTable SysIndexColumns
        {
            get
            {
                if (m_sysIndexColumns == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysIndexColumns = LoadSysIndexKeys2000();
                            break;
                        default:
                            m_sysIndexColumns = LoadSysIndexColumns2005();
                            break;
                    }
                }

                return m_sysIndexColumns;
            }
        }

        public OfflineDataTable SysPartitionColumns2005
        {
            get
            {
                if (m_sysPartitionColumns2005 == null)
                {
                    m_sysPartitionColumns2005 = LoadSysIndexColumns2005();
                }

                return m_sysPartitionColumns2005;
            }
        }

        /// <summary>
        /// Sql2000 calls LoadSysRoleMember2000, whose name is singular. Every other version value
        /// falls to the default and calls LoadSysRoleMembers2005.
        /// </summary>
        public OfflineDataTable SysRoleMembers
        {
            get
            {
                if (m_sysRoleMembers == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysRoleMembers = LoadSysRoleMember2000();
                            break;
                        default:
                            m_sysRoleMembers = LoadSysRoleMembers2005();
                            break;
                    }
                }

                return m_sysRoleMembers;
            }
        }

        /// <summary>
        /// Lazy load with no version check: the first read calls
        /// LoadSysPartitionFunctionsValues2005, and the result is kept in its own field, apart from
        /// PartitionFunctionsValues.
        /// </summary>
        public OfflineDataTable SysPartitionFunctionsValues2005
        {
            get
            {
                if (m_sysPartitionFunctionsValues2005 == null)
                {
                    m_sysPartitionFunctionsValues2005 =
                        LoadSysPartitionFunctionsValues2005();
                }

                return m_sysPartitionFunctionsValues2005;
            }
        }

        /// <summary>
        /// Has its own field and loader, separate from FunctionOrderColumns. Reading this property
        /// never fills functionOrderColumns, and the other way round.
        /// </summary>
        public OfflineDataTable SysFunctionOrderColumns2008
        {
            get
            {
                if (sysFunctionOrderColumns2008 == null)
                {
                    sysFunctionOrderColumns2008 = LoadSysFunctionOrderColumns2008();
                }

                return sysFunctionOrderColumns2008;
            }
        }

        /// <summary>
        /// Uses LoadFunctionOrderColumns2008 for every version and caches the result in
        /// functionOrderColumns, a field distinct from sysFunctionOrderColumns2008 behind
        /// SysFunctionOrderColumns2008.
        /// </summary>
        public OfflineDataTable FunctionOrderColumns
        {
            get
            {
                if (functionOrderColumns == null)
                {
                    functionOrderColumns = LoadFunctionOrderColumns2008();
                }

                return functionOrderColumns;
            }
        }

        /// <summary>
        /// Uses LoadPartitions2008 for every version. It caches into partitions, which is separate
        /// from m_sysPartitions behind SysPartitions, so the two properties load independently.
        /// </summary>
        public OfflineDataTable Partitions
        {
            get
            {
                if (partitions == null)
                {
                    partitions = LoadPartitions2008();
                }

                return partitions;
            }
        }

        /// <summary>
        /// Caches through LoadSysFulltextStopList2008 in sysFulltextStopList2008. That field is
        /// unrelated to fulltextStopList, which backs FulltextStopList below.
        /// </summary>
        public OfflineDataTable SysFulltextStopList2008
        {
            get
            {
                if (sysFulltextStopList2008 == null)
                {
                    sysFulltextStopList2008 = LoadSysFulltextStopList2008();
                }

                return sysFulltextStopList2008;
            }
        }

        /// <summary>
        /// Uses LoadFulltextStopList2008 for every version, and its own field, so reading
        /// SysFulltextStopList2008 first does not fill this one.
        /// </summary>
        public OfflineDataTable FulltextStopList
        {
            get
            {
                if (fulltextStopList == null)
                {
                    fulltextStopList = LoadFulltextStopList2008();
                }

                return fulltextStopList;
            }
        }

        /// <summary>
        /// Loads through LoadPartitionFunctionsValues2005 into m_partitionFunctionsValues. That
        /// field is separate from m_sysPartitionFunctionsValues2005, so both properties may call
        /// their loaders.
        /// </summary>
        public OfflineDataTable PartitionFunctionsValues
        {
            get
            {
                if (m_partitionFunctionsValues == null)
                {
                    m_partitionFunctionsValues = LoadPartitionFunctionsValues2005();
                }

                return m_partitionFunctionsValues;
            }
        }

        /// <summary>
        /// Same version split as SysRoleMembers but with different loaders and field. Sql2000 calls
        /// LoadRoleMembers2000, and all other versions call LoadRoleMembers2005.
        /// </summary>
        public OfflineDataTable RoleMembers
        {
            get
            {
                if (m_roleMembers == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_roleMembers = LoadRoleMembers2000();
                            break;
                        default:
                            m_roleMembers = LoadRoleMembers2005();
                            break;
                    }
                }

                return m_roleMembers;
            }
        }

        /// <summary>
        /// No version check: the first read calls LoadPartitionColumns2005 and stores the result in
        /// m_partitionColumns for reuse.
        /// </summary>
        public OfflineDataTable PartitionColumns
        {
            get
            {
                if (m_partitionColumns == null)
                {
                    m_partitionColumns = LoadPartitionColumns2005();
                }

                return m_partitionColumns;
            }
        }

        /// <summary>
        /// The boolean argument depends on the version. Sql2005 passes false to the 2005 loader,
        /// Sql2008 passes false to LoadSysStatistics2008_2014, and every other value passes true to
        /// that same loader.
        /// </summary>
        public OfflineDataTable SysStatistics
        {
            get
            {
                if (m_sysStatistics == null)
                {
                    // No case names Sql2000 or Sql2008R2, so both reach the default. With it go
                    // Sql2012 and later, and all of them call LoadSysStatistics2008_2014(true).
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2005:
                            m_sysStatistics = LoadSysStatistics2005(false);
                            break;
                        case SqlServerVersion.Sql2008:
                            m_sysStatistics = LoadSysStatistics2008_2014(false);
                            break;
                        default:
                            m_sysStatistics = LoadSysStatistics2008_2014(true);
                            break;
                    }
                }

                return m_sysStatistics;
            }
        }

        /// <summary>
        /// Separate from SysStatistics, with its own field. Sql2000 calls LoadStatistics2000, and
        /// every other version calls LoadStatistics2005_2014.
        /// </summary>
        public OfflineDataTable Statistics
        {
            get
            {
                if (m_statistics == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_statistics = LoadStatistics2000();
                            break;
                        default:
                            m_statistics = LoadStatistics2005_2014();
                            break;
                    }
                }

                return m_statistics;
            }
        }

        /// <summary>
        /// Only Sql2005 calls LoadSysPartitions2005. Every other value, Sql2000 included, reaches
        /// the default and calls LoadSysPartitions2008.
        /// </summary>
        public OfflineDataTable SysPartitions
        {
            get
            {
                if (m_sysPartitions == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2005:
                            m_sysPartitions = LoadSysPartitions2005();
                            break;
                        default:
                            m_sysPartitions = LoadSysPartitions2008();
                            break;
                    }
                }

                return m_sysPartitions;
            }
        }

        /// <summary>
        /// On the first read, m_sysExternalDataSources is filled through
        /// LoadSysExternalDataSources2016, and later reads return that table.
        /// </summary>
        public OfflineDataTable SysExternalDataSources
        {
            get
            {
                if (m_sysExternalDataSources == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2016:
                            m_sysExternalDataSources = LoadSysExternalDataSources2016();
                            break;
                        default:
                            m_sysExternalDataSources = LoadSysExternalDataSources2016();
                            break;
                    }
                }

                return m_sysExternalDataSources;
            }
        }

        /// <summary>
        /// On the first read, m_sysExternalFileFormats is filled through
        /// LoadSysExternalFileFormats2016, and later reads return the stored table.
        /// </summary>
        public OfflineDataTable SysExternalFileFormats
        {
            get
            {
                if (m_sysExternalFileFormats == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2016:
                            m_sysExternalFileFormats = LoadSysExternalFileFormats2016();
                            break;
                        default:
                            m_sysExternalFileFormats = LoadSysExternalFileFormats2016();
                            break;
                    }
                }

                return m_sysExternalFileFormats;
            }
        }

        /// <summary>
        /// No version check: the first read calls LoadSysExternalTables2016 and caches the result
        /// in m_sysExternalTables.
        /// </summary>
        public OfflineDataTable SysExternalTables
        {
            get
            {
                if (m_sysExternalTables == null)
                {
                    m_sysExternalTables = LoadSysExternalTables2016();
                }

                return m_sysExternalTables;
            }
        }

        /// <summary>
        /// Sql2000 calls LoadSysTypes2000. Every other version value falls to the default and calls
        /// LoadSysTypes2005.
        /// </summary>
        public OfflineDataTable SysTypes
        {
            get
            {
                if (m_sysTypes == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysTypes = LoadSysTypes2000();
                            break;
                        default:
                            m_sysTypes = LoadSysTypes2005();
                            break;
                    }
                }

                return m_sysTypes;
            }
        }

        /// <summary>
        /// Sql2000 calls LoadSysColumns2000, and every other version calls LoadSysColumns2005.
        /// Either way the table is cached in m_sysColumns.
        /// </summary>
        public OfflineDataTable SysColumns
        {
            get
            {
                if (m_sysColumns == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysColumns = LoadSysColumns2000();
                            break;
                        default:
                            m_sysColumns = LoadSysColumns2005();
                            break;
                    }
                }

                return m_sysColumns;
            }
        }

        /// <summary>
        /// Loads once through LoadSysComputedColumns2005 with no version check. It keeps its own
        /// field, apart from the columns table behind SysColumns.
        /// </summary>
        public OfflineDataTable SysComputedColumns2005
        {
            get
            {
                if (m_sysComputedColumns2005 == null)
                {
                    m_sysComputedColumns2005 = LoadSysComputedColumns2005();
                }

                return m_sysComputedColumns2005;
            }
        }

        /// <summary>
        /// The field m_sysMaskedColumns is filled on first read through LoadSysMaskedColumns2016
        /// and returned unchanged afterwards.
        /// </summary>
        public OfflineDataTable SysMaskedColumns2016
        {
            get
            {
                if (m_sysMaskedColumns == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2016:
                            m_sysMaskedColumns = LoadSysMaskedColumns2016();
                            break;
                        default:
                            m_sysMaskedColumns = LoadSysMaskedColumns2016();
                            break;
                    }
                }

                return m_sysMaskedColumns;
            }
        }

        /// <summary>
        /// No version check: the first read calls LoadSysIdentityColumns2008 and stores the result
        /// in sysIdentityColumns2008.
        /// </summary>
        public OfflineDataTable SysIdentityColumns2008
        {
            get
            {
                if (sysIdentityColumns2008 == null)
                {
                    sysIdentityColumns2008 = LoadSysIdentityColumns2008();
                }

                return sysIdentityColumns2008;
            }
        }

        /// <summary>
        /// Sql2000 calls LoadSysObjects2000. Every other version value falls to the default and
        /// calls LoadSysObjects2005.
        /// </summary>
        public OfflineDataTable SysObjects
        {
            get
            {
                if (m_sysObjects == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysObjects = LoadSysObjects2000();
                            break;
                        default:
                            m_sysObjects = LoadSysObjects2005();
                            break;
                    }
                }

                return m_sysObjects;
            }
        }

        /// <summary>
        /// Chooses the loader by ordered comparison. Sql2012, and any value ordered at or after it,
        /// uses LoadSysTables2012_2014_2016. Values ordered before it, such as Sql2005, use
        /// LoadSysTables2005.
        /// </summary>
        public OfflineDataTable SysTables2005
        {
            get
            {
                if (m_sysTables2005 == null)
                {
                    // Both branches assign the same field, so the null check on the next read
                    // stops any second call, whichever loader ran.
                    m_sysTables2005 = m_dataSource.Version >= SqlServerVersion.Sql2012 ? LoadSysTables2012_2014_2016() : LoadSysTables2005();
                }
                return m_sysTables2005;
            }
        }
    }
}
