/*
 * Exposes catalog tables of an offline SQL Server database as OfflineDataTable properties, each
 * built on first read by a loader method and then cached in a backing field, so later reads return
 * the same table. The shared m_dataSource supplies both the rows and its Version, and many getters
 * switch on that Version to pick a loader for the older or newer catalog layout. No call order is
 * required: each property loads its table on first read, but IsEnableCdc re-evaluates on every
 * read. LoadSysDatabaseFiles shows the loader pattern in full. It rebuilds a database-files table
 * from raw [sys].[sysdbfiles] rows by column id, filters rows, and translates stored state and
 * status values.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource>
        where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Most properties below share this lazy-load pattern: the ?? assignment runs the loader
        /// only while the backing field is null, stores the result and returns it. Here the 2016
        /// loader runs whatever the source Version is.
        /// </summary>
        public OfflineDataTable XmlIndexNamespaces
        {
            get { return m_xmlIndexNamespaces ?? (m_xmlIndexNamespaces = Load2016XmlIndexNamespaces()); }
        }

        public OfflineDataTable XmlIndexPaths
        {
            get { return m_xmlIndexPaths ?? (m_xmlIndexPaths = Load2016XmlIndexPaths()); }
        }
        public OfflineDataTable SymmetricKeys 
        {
            get { return m_symmetricKeys ?? (m_symmetricKeys = LoadSymmetricKeys2005()); }
        }

        /// <summary>
        /// The single-loader properties from here down to AssemblyModules have no Version check, so
        /// a Sql2000 source still runs the loader named for 2005.
        /// </summary>
        public OfflineDataTable EventNotifications { get { return m_eventNotifications ?? (m_eventNotifications = LoadEventNotifications2005());} }

        public OfflineDataTable EventTypesForNotifications { get { return m_eventTypesForNotifications ?? (m_eventTypesForNotifications = LoadEventTypesForNotifications2005());} }

        public OfflineDataTable RemoteServiceBindings { get { return m_remoteServiceBindings ?? (m_remoteServiceBindings = LoadRemoteServiceBindings2005());} }

        public OfflineDataTable Synonyms { get { return m_synonyms ?? (m_synonyms = LoadSynonyms2005());} }

        public OfflineDataTable ServiceContractUsages { get { return m_serviceContractUsages ?? (m_serviceContractUsages = LoadServiceContractUsages2005());} }

        public OfflineDataTable AssemblyFiles { get { return m_assemblyFiles ?? (m_assemblyFiles = LoadAssemblyFiles2005()); } }

        public OfflineDataTable Assemblies { get { return m_assemblies ?? (m_assemblies = LoadAssemblies2005()); } }

        /// <summary>
        /// Sql2000 sources get the 2000 loader. Every other Version value, including Sql2017 and
        /// Sql2019, falls to the default branch and uses the shared 2005–2016 loader.
        /// </summary>
        public OfflineDataTable Users
        {
            get
            {
                if (m_users == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_users = LoadUsers2000();
                            break;
                        default:
                            m_users = LoadUsers2005_2008_2012_2016();
                            break;
                    }
                }
                return m_users;
            }
        }

        public OfflineDataTable AssemblyModules { get { return m_assemblyModules ?? (m_assemblyModules = LoadAssemblyModules2005()); } }

        public OfflineDataTable TriggerEvents { get { return m_triggerEvents ?? (m_triggerEvents = LoadTriggerEvents2005()); } }

        public OfflineDataTable Routes { get { return m_routes ?? (m_routes = LoadRoutes2005()); } }

        /// <summary>
        /// Queues has no Version check, so every version, including those after Sql2012, uses the
        /// loader named for 2005–2012.
        /// </summary>
        public OfflineDataTable Queues { get { return m_queues ?? (m_queues = LoadQueues2005_2008_2012()); } }

        public OfflineDataTable Services { get { return m_services ?? (m_services = LoadServices2005()); } }

        public OfflineDataTable Contracts { get { return m_contracts ?? (m_contracts = LoadContracts2005()); } }

        public OfflineDataTable MessageTypes { get { return m_messageTypes ?? (m_messageTypes = LoadMessageTypes2005()); } }

        public OfflineDataTable DdlTriggers { get { return m_ddlTriggers ?? (m_ddlTriggers = LoadDdlTriggers2005()); } }

        /// <summary>
        /// This explicit if/switch form caches exactly like the ?? getters. CheckConstraints,
        /// DefaultConstraints, ForeignKeys, FulltextCatalogs, FulltextIndexes, SysPermissions,
        /// Permissions, Parameters and Views use the same two-way split: only Sql2000 gets a
        /// separate loader.
        /// </summary>
        public OfflineDataTable Triggers
        {
            get
            {
                if (m_triggers == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_triggers = LoadTriggers2000();
                            break;
                        default:
                            m_triggers = LoadTriggers2005();
                            break;
                    }
                }
                return m_triggers;
            }
        }

        /// <summary>
        /// These Sys* tables are separate from Routes, Services, Contracts and MessageTypes above,
        /// each with its own backing field and its own 2005 loader.
        /// </summary>
        public OfflineDataTable SysServiceQueues { get { return m_sysServiceQueues ?? (m_sysServiceQueues = LoadSysServiceQueues2005()); } }

        public OfflineDataTable SysRoutes2005 { get { return m_sysRoutes2005 ?? (m_sysRoutes2005 = LoadSysRoutes2005()); } }

        public OfflineDataTable SysServices2005 { get { return m_sysServices2005 ?? (m_sysServices2005 = LoadSysServices2005()); } }

        public OfflineDataTable SysContracts2005 { get { return m_sysContracts2005 ?? (m_sysContracts2005 = LoadSysContracts2005()); } }

        public OfflineDataTable SysMessageTypes2005 { get { return m_sysMessageTypes2005 ?? (m_sysMessageTypes2005 = LoadSysMessageTypes2005()); } }

        public OfflineDataTable SysPartitionFunctions2005 { get { return m_sysPartitionFunctions2005 ?? (m_sysPartitionFunctions2005 = LoadSysPartitionFunction2005()); } }

        public OfflineDataTable SysPartitionParameters2005 { get { return m_sysPartitionParameters2005 ?? (m_sysPartitionParameters2005 = LoadSysPartitionParameters2005()); } }

        public OfflineDataTable PartitionFunctions { get { return m_partitionFunctions ?? (m_partitionFunctions = LoadPartitionFunctions2005()); } }

        public OfflineDataTable CheckConstraints
        {
            get
            {
                if (m_checkConstraints == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_checkConstraints = LoadCheckConstraints2000();
                            break;
                        default:
                            m_checkConstraints = LoadCheckConstraints2005();
                            break;
                    }
                }
                return m_checkConstraints;
            }
        }

        public OfflineDataTable DefaultConstraints
        {
            get
            {
                if (m_defaultConstraints == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_defaultConstraints = LoadDefaultConstraints2000();
                            break;
                        default:
                            m_defaultConstraints = LoadDefaultConstraints2005();
                            break;
                    }
                }
                return m_defaultConstraints;
            }
        }

        public OfflineDataTable ContractMessageUsages { get { return m_contractMessageUsages ?? (m_contractMessageUsages = LoadContractMessageUsages2005()); } }

        public OfflineDataTable ForeignKeys
        {
            get
            {
                if (m_foreignKeys == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_foreignKeys = LoadForeignKeys2000();
                            break;
                        default:
                            m_foreignKeys = LoadForeignKeys2005();
                            break;
                    }
                }
                return m_foreignKeys;
            }
        }

        public OfflineDataTable ForeignKeyColumns { get { return m_foreignKeyColumns ?? (m_foreignKeyColumns = LoadForeignKeyColumns2005()); } }

        public OfflineDataTable FulltextCatalogs
        {
            get
            {
                if (m_fulltextCatalogs == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_fulltextCatalogs = LoadFulltextCatalogs2000();
                            break;
                        default:
                            m_fulltextCatalogs = LoadFulltextCatalogs2005();
                            break;
                    }
                }
                return m_fulltextCatalogs;
            }
        }

        public OfflineDataTable FulltextIndexes
        {
            get
            {
                if (m_fulltextIndexes == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_fulltextIndexes = LoadFulltextIndexes2000();
                            break;
                        default:
                            m_fulltextIndexes = LoadFulltextIndexes2005_2008_2012();
                            break;
                    }
                }
                return m_fulltextIndexes;
            }
        }

        /// <summary>
        /// Unlike the neighbouring switches, this one has no default branch. It names Sql2000 and
        /// each of Sql2005 through Sql2019 explicitly, so a Version value added to the enum gets no
        /// loader here unless a case is added too.
        /// </summary>
        public OfflineDataTable FulltextIndexColumns
        {
            get
            {
                if (m_fulltextIndexColumns == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_fulltextIndexColumns = LoadFulltextIndexColumns2000();
                            break;
                        case SqlServerVersion.Sql2005:
                        case SqlServerVersion.Sql2008:
                        case SqlServerVersion.Sql2008R2:
                        case SqlServerVersion.Sql2012:
                        case SqlServerVersion.Sql2014:
                        case SqlServerVersion.Sql2016:
                        case SqlServerVersion.Sql2017:
                        case SqlServerVersion.Sql2019:
                            m_fulltextIndexColumns = LoadFulltextIndexColumns2005_2008_2012();
                            break;
                    }
                }
                return m_fulltextIndexColumns;
            }
        }

        /// <summary>
        /// For Sql2000 this property is filled by LoadSysProtects2000, a differently named loader,
        /// while every later version uses LoadSysPermissions2005.
        /// </summary>
        public OfflineDataTable SysPermissions
        {
            get
            {
                if (m_sysPermissions == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_sysPermissions = LoadSysProtects2000();
                            break;
                        default:
                            m_sysPermissions = LoadSysPermissions2005();
                            break;
                    }
                }
                return m_sysPermissions;
            }
        }

        public OfflineDataTable SysXmlComponents { get { return m_sysXmlComponents ?? (m_sysXmlComponents = LoadSysXmlComponents()); } }

        public OfflineDataTable SysXmlSchemaComponentPlacements { get { return m_sysXmlSchemaComponentPlacements ?? (m_sysXmlSchemaComponentPlacements = LoadSysXmlSchemaComponentPlacements()); } }

        public OfflineDataTable SysXmlSchemaFacets { get { return m_sysXmlSchemaFacets ?? (m_sysXmlSchemaFacets = LoadSysXmlSchemaFacets()); } }

        public OfflineDataTable SysXmlSchemaWildcardNamespaces { get { return m_sysXmlSchemaWildcardNamespaces ?? (m_sysXmlSchemaWildcardNamespaces = LoadSysXmlSchemaWildcardNamespaces()); } }

        public OfflineDataTable Permissions
        {
            get
            {
                if (m_permissions == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_permissions = LoadPermissions2000();
                            break;
                        default:
                            m_permissions = LoadPermissions2005();
                            break;
                    }
                }
                return m_permissions;
            }
        }

        public OfflineDataTable XmlIndexes { get { return m_xmlIndexes ?? (m_xmlIndexes = LoadXmlIndexes2005()); } }

        public OfflineDataTable NumberedProcedures { get { return m_numberedProcedures ?? (m_numberedProcedures = LoadNumberedProcedures2005()); } }

        public OfflineDataTable Parameters
        {
            get
            {
                if (m_parameters == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_parameters = LoadParameters2000();
                            break;
                        default:
                            m_parameters = LoadParameters2005_2008_2012();
                            break;
                    }
                }
                return m_parameters;
            }
        }

        public OfflineDataTable Views
        {
            get
            {
                if (m_views == null)
                {
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2000:
                            m_views = LoadViews2000();
                            break;
                        default:
                            m_views = LoadViews2005();
                            break;
                    }
                }
                return m_views;
            }
        }

        public OfflineDataTable Certificates { get { return m_certificates ?? (m_certificates = LoadCertificates2005()); } }
        public OfflineDataTable AsymmetricKeys { get { return m_asymmetricKeys ?? (m_asymmetricKeys = LoadAsymmetricKeys2005()); } }

        /// <summary>
        /// This internal property uses an explicit null check but caches exactly like the ??
        /// getters.
        /// </summary>
        internal OfflineDataTable SysQNames
        {
            get
            {
                if (m_sysQNames == null)
                {
                    m_sysQNames = LoadSysQNames();
                }
                return m_sysQNames;
            }
        }

        /// <summary>
        /// Loads the raw [sys].[sysschobjs] table through the generic LoadTable helper, passing
        /// only the table name instead of building a column list here.
        /// </summary>
        internal OfflineDataTable SysSchOjs2005 { get { return m_sysSchOjs2005 ?? (m_sysSchOjs2005 = LoadTable(m_dataSource, "[sys].[sysschobjs]")); } }

        public OfflineDataTable SysDatabaseFiles
        {
            get
            {
                if (m_sysDatabaseFiles == null)
                {
                    // The >= comparison ranks Version by its enum values. Every value ordered at
                    // or after Sql2012 gets the 2012 loader, and all earlier ones get
                    // LoadSysDatabaseFiles below.
                    if (m_dataSource.Version >= SqlServerVersion.Sql2012)
                        m_sysDatabaseFiles = LoadSysDatabaseFiles2012();
                    else
                        m_sysDatabaseFiles = LoadSysDatabaseFiles();
                }
                return m_sysDatabaseFiles;
            }
        }

        public OfflineDataTable Credentials
        {
            get
            {
                if (m_credentials == null)
                {
                    // Only Sql2005 takes the 2005 loader. The default branch covers every other
                    // value, Sql2000 included, and uses LoadCredentials2008.
                    switch (m_dataSource.Version)
                    {
                        case SqlServerVersion.Sql2005:
                            m_credentials = LoadCredentials2005();
                            break;
                        default:
                            m_credentials = LoadCredentials2008();
                            break;
                    }
                }
                return m_credentials;
            }
        }

        /// <summary>
        /// These three 2012 loaders run with no Version check, and their backing fields lack the m_
        /// prefix used elsewhere.
        /// </summary>
        public OfflineDataTable SearchProperties
        {
            get { return searchProperties2012 ?? (searchProperties2012 = LoadSearchProperties2012()); }
        }

        public OfflineDataTable SearchPropertyList
        {
            get { return searchPropertyList2012 ?? (searchPropertyList2012 = LoadSearchPropertyList2012()); }
        }

        public OfflineDataTable Sequences
        {
            get
            {
                return sequences2012 ?? (sequences2012 = LoadSequences2012());
            }
        }

        /// <summary>
        /// Alias for SysFulltextStopWords2008 with no backing field of its own, so it returns
        /// whatever that property caches.
        /// </summary>
        public OfflineDataTable FulltextStopwords => SysFulltextStopWords2008;

        /// <summary>
        /// Not cached: every read filters SysTables2005 again and reports whether at least one row
        /// survived.
        /// </summary>
        internal bool IsEnableCdc
        {
            get
            {
                // The WhereEvaluator keeps only rows whose is_tracked_by_cdc column equals the
                // constant true. SysTables2005 loads itself on first use, so the first read here
                // may also trigger that load.
                var t = new WhereEvaluator(this.SysTables2005,
                                        new ComparisonPredicate(
                                            ComparisonOperator.Equals,
                                            new ColumnExpression("is_tracked_by_cdc"),
                                            new ConstExpression(true)
                                            )).GetResult();
                // Any matching table is enough; an empty SysTables2005 yields false.
                return t.Rows.Count > 0;
            }
        }


        /// <summary>
        /// UseDecry and UseDecry2005 are plain flags over useDecry and useDecry2005 with no logic
        /// of their own; nothing in this file reads them.
        /// </summary>
        public bool UseDecry
        {
            get { return useDecry; }
            set { useDecry = value; }
        }

        public bool UseDecry2005
        {
            get { return useDecry2005; }
            set { useDecry2005 = value; }
        }

        #region Private methodes

        /// <summary>
        /// Builds the SysDatabaseFiles table for Version values ranked below Sql2012 from raw
        /// [sys].[sysdbfiles] rows. The schema is declared first; then each source row is mapped
        /// field by field by ColumnId, filtered, and added.
        /// </summary>
        private OfflineDataTable LoadSysDatabaseFiles()
        {
            // All fourteen columns are declared before any reading, so callers get the full schema
            // even when nothing is read and the result is empty.
            var t = new OfflineDataTable();

            t.Columns.Add(new SimpleDataColumn("file_id", ColumnType.IntColumn));
            t.Columns.Add(new SimpleDataColumn("type", ColumnType.ByteColumn));
            t.Columns.Add(new SimpleDataColumn("data_space_id", ColumnType.IntColumn));
            t.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            t.Columns.Add(new SimpleDataColumn("physical_name", ColumnType.StringColumn));
            t.Columns.Add(new SimpleDataColumn("state", ColumnType.ByteColumn));
            t.Columns.Add(new SimpleDataColumn("size", ColumnType.IntColumn));
            t.Columns.Add(new SimpleDataColumn("max_size", ColumnType.IntColumn));
            t.Columns.Add(new SimpleDataColumn("growth", ColumnType.IntColumn));

            // These five flags have no source column of their own. They are derived below from the
            // status field (column 4) and the state field (column 13).
            t.Columns.Add(new SimpleDataColumn("is_media_read_only", ColumnType.BoolColumn));
            t.Columns.Add(new SimpleDataColumn("is_read_only", ColumnType.BoolColumn));
            t.Columns.Add(new SimpleDataColumn("is_sparse", ColumnType.BoolColumn));
            t.Columns.Add(new SimpleDataColumn("is_percent_growth", ColumnType.BoolColumn));
            t.Columns.Add(new SimpleDataColumn("is_name_reserved", ColumnType.BoolColumn));

            var ti = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysdbfiles]");
            // A null lookup result skips reading entirely and returns the empty, fully shaped
            // table.
            if (ti != null)
            {
                // The using block disposes the reader even if a cast below throws.
                using (var r = m_dataSource.GetTableReader(ti))
                {
                    while (r.Read())
                    {
                        var row = t.NewRow();
                        // A row is kept only if column 1 holds zero and the state in column 13 is
                        // neither 1 nor 2. Column 1 assigns add_row outright while column 13 ANDs
                        // into it, so both tests apply only when column 1 is visited before column
                        // 13 in CurrentRow.
                        var add_row = true;
                        // Fields are dispatched by ColumnId, not by position, so the order of the
                        // cases does not matter. Ids with no case, such as 10 and 11, are ignored.
                        foreach (var field in r.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    // The direct casts assume each id holds that Sql type. A
                                    // different type throws InvalidCastException, and a null
                                    // SqlInt32 or SqlByte throws SqlNullValueException from
                                    // .Value.
                                    add_row = ((SqlInt32)field.GetValue()).Value == 0;
                                    break;
                                case 2:
                                    row["file_id"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 12:
                                    row["type"] = ((SqlByte)field.GetValue()).Value;
                                    break;
                                case 3:
                                    row["data_space_id"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 8:
                                    // Text columns go through OfflineDataReaderHelper.GetValue
                                    // rather than a direct cast.
                                    row["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 9:
                                    row["physical_name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 13:
                                    var state = ((SqlByte)field.GetValue()).Value;
                                    // State 3 is the only value that sets is_name_reserved. It has
                                    // no case in the mapping below, so its output state becomes 6.
                                    row["is_name_reserved"] = (state == 3);
                                    // States 1 and 2 drop the row, but the mapping still runs and
                                    // writes state 6 into a row that is then discarded.
                                    add_row = add_row && state != 1 && state != 2;
                                    // Translates the stored state into the output code. For
                                    // example, 9 becomes 3, 12 becomes 4, and both 0 and 10 become
                                    // 0; any value not listed, such as 3 or 6, becomes 6.
                                    switch (state)
                                    {
                                        case 0:
                                        case 10:
                                            state = 0;
                                            break;
                                        // Stored 4 is the only value mapped to 7.
                                        case 4:
                                            state = 7;
                                            break;
                                        case 5:
                                        case 9:
                                            state = 3;
                                            break;
                                        case 7:
                                        case 8:
                                        case 11:
                                            state = 1;
                                            break;
                                        case 12:
                                            state = 4;
                                            break;
                                        // The default also catches 1 and 2, but those rows are
                                        // already excluded by add_row.
                                        default:
                                            state = 6;
                                            break;
                                    }
                                    // state stays a byte after reassignment, so the translated
                                    // value, not the stored one, lands in the ByteColumn.
                                    row["state"] = state;

                                    break;
                                case 5:
                                    row["size"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 6:
                                    row["max_size"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 7:
                                    row["growth"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 4:
                                    var status = ((SqlInt32)field.GetValue()).Value;
                                    // Each flag tests one bit of the status word. For status 0x28,
                                    // bits 0x8 and 0x20 are set, so is_media_read_only and
                                    // is_percent_growth become true and is_read_only and is_sparse
                                    // become false.
                                    row["is_media_read_only"] = (status & 0x8) > 0;
                                    row["is_read_only"] = (status & 0x10) > 0;
                                    row["is_sparse"] = (status & 0x100) > 0;
                                    row["is_percent_growth"] = (status & 0x20) > 0;
                                    break;
                            }
                        }
                        // Rows that fail either filter are built but never added, so the result
                        // can hold fewer rows than the source.
                        if (add_row)
                            t.Rows.Add(row);
                    }
                }
            }
            // t is never null, so once the SysDatabaseFiles getter has cached this result, repeat
            // reads there do not call this method again.
            return t;
        }
        #endregion
    }
}
