/*
 * Holds the storage, identity, change-tracking, filetable, memory-optimized, external, temporal
 * and graph settings of one table, and turns them into rows for the object store. ResolveLinks
 * turns names recorded on the table into store ids: LOB and FILESTREAM data spaces, external data
 * source, file format, sharding column and history table. A missing data space is added to the
 * DataObjectsStore as a filegroup, or recorded as a dependent object. SaveData then writes one of
 * three row shapes chosen by SaveDataEnum and hands any other kind to the base class. The LOB data
 * space, data source, file format and sharding column ids are assigned only in ResolveLinks, so
 * calling SaveData before it leaves them at zero.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;


namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Summary description for sqlTable.
	/// </summary>
	internal class Table : SqlObject, IDataSpaceObject
	{
        #region internal columns
        /// <summary>
        /// Constants written to fixed slots 6 to 14 of the tables row; they have no setters, so
        /// every table row carries these same values.
        /// </summary>
        private const bool LOCK_ON_BULK_LOAD = false;
        private const bool IS_REPLICATED = false;
        private const bool HAS_REPLICATION_FILTER = false;
        private const bool IS_MERGE_PUBLISHED = false;
        private const bool IS_SYNC_TRAN_SUBSCRIBED = false;
        private const int TEXT_IN_ROW_LIMIT = 0;
        private const int IS_ANSI_PADDING_ON = 0;
        private const bool LARGE_VALUE_TYPES_OUT_OF_ROW = false;
        private const long TABLE_ROWS = 0;
        #endregion

        /// <summary>
        /// Starts at 1 until SetDataSpaceObject or CopyDataSpaceFrom replaces it; DataSpaceName's
        /// setter alone does not change it.
        /// </summary>
        int m_dataSpaceId = 1;
        /// <summary>
        /// The name can be set through LobDataSpaceName or filled in by ResolveLinks; the id below
        /// is assigned only by ResolveLinks.
        /// </summary>
        string m_lobDataSpaceName = String.Empty;
        int m_lobDataSpaceId;
        decimal m_identitySeed;
        decimal m_identityIncrement;
        int m_filestreamDataSpaceId;
        /// <summary>
        /// Written as-is to slot 15 of the tables row; "TABLE" is kept unless LockEscalation is
        /// set.
        /// </summary>
        string m_lockEscalation = "TABLE";
        bool m_changeTrackingEnabled;
        bool m_trackColumnsUpdatedEnabled;
        bool m_isTrackedByCdc;

        /// <summary>
        /// Name and both flags are set together by SetDataSpaceObject or CopyDataSpaceFrom, while
        /// the DataSpaceName setter updates only the name.
        /// </summary>
        string m_dataSpaceName = String.Empty;
        bool m_dataSpaceIsDefault;
        bool m_dataSpaceIsPartitionScheme;

        string m_filestreamDataSpaceName = String.Empty;

        /// <summary>
        /// The default filgroup name. This is used in case the table is not partitioned and no LOB dataspace is specified.
        /// </summary>
        string m_defaultFileGroupName = String.Empty;

        /// <summary>
        /// Only store columns whose ids appear here count in ResolveLinks when it decides whether
        /// the table needs a LOB data space.
        /// </summary>
        List<int> m_columns = new List<int>();

        List<Partition> m_partitions = new List<Partition>();
        PartitionColumn m_partitionColumn;

        /// <summary>
        /// m_isFiletable decides whether a fileTablesList row is written; m_isFiletableEnabled
        /// starts as true.
        /// </summary>
        bool m_isFiletable;
        bool m_isFiletableEnabled = true;
        string m_filetableDirectory;
        string m_filetableCollation;
        /// <summary>
        /// m_isMemoryOptimized decides whether a memoryOptimizedTablesList row is written, and that
        /// row carries m_durability, which is empty by default.
        /// </summary>
        bool m_isMemoryOptimized;
        string m_durability = String.Empty;

        string m_fileTablePrimaryKeyName;
        string m_fileTableStreamIdUniqueName;
        string m_fileTableFullPathUniqueName;

        /// <summary>
        /// External table settings; the data source, file format and sharding column names are
        /// turned into the matching ids in ResolveLinks, and each id stays 0 when its name is not
        /// found.
        /// </summary>
        bool m_isExternal;
        int m_dataSourceId;
        string m_dataSourceName;
        int m_fileFormatId;
        string m_fileFormatName;
        string m_location;
        string m_rejectType;
        string m_rejectValue;
        string m_rejectSampleValue;
        string m_distributionType;
        int m_shardingColumnId;
        string m_shardingColumnName;
        string m_remoteSchemaName;
        string m_remoteObjectName;
        /// <summary>
        /// temporalType may also be set to 1 by another Table's ResolveLinks when that table names
        /// this one as its history table.
        /// </summary>
        byte temporalType;
        int historyTableId;
        bool isDataConsistencyCheck;
        ObjectName historyTable;
        bool isRemoteDataArchiveEnabled;
        string filterPredicate;
        byte migrationDirection;
        /// <summary>
        /// Defaults to true and is written to slot 47 of the tables row.
        /// </summary>
        bool isMigrationPaused = true;

        /// <summary>
        /// Graph flags written to slots 48 and 49 of the tables row.
        /// </summary>
        bool m_isNode;
        bool m_isEdge;

        public Table(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.Table)
		{
			// The quoted-identifier and ANSI-null settings are copied from the store once, here,
			// so later changes to the store's settings do not reach an existing table.
			object_type = "U";
            IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
            IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
        }
        /// <summary>
        /// get data space id
        /// </summary>
        public int DataSpaceId
        {
            // Read-only; it changes only through SetDataSpaceObject or CopyDataSpaceFrom.
            get { return m_dataSpaceId; }
        }

        /// <summary>
        /// get data space flags
        /// </summary>
        public bool DataSpaceIsDefault
        {
            get
            {
                return m_dataSpaceIsDefault;
            }
        }
        public bool DataSpaceIsPartitionScheme
        {
            get
            {
                return m_dataSpaceIsPartitionScheme;
            }
        }
        public decimal IdentitySeed
        {
            get { return m_identitySeed; }
            set { m_identitySeed = value; }
        }
        public decimal IdentityIncrement
        {
            get { return m_identityIncrement; }
            set { m_identityIncrement = value; }
        }
        public int FilestreamDataSpaceId
        {
            get { return m_filestreamDataSpaceId; }
            set { m_filestreamDataSpaceId = value; }
        }
        public string LockEscalation
        {
            get { return m_lockEscalation; }
            set { m_lockEscalation = value; }
        }
        public bool ChangeTrackingEnabled
        {
            get { return m_changeTrackingEnabled; }
            set { m_changeTrackingEnabled = value; }
        }

        public bool TrackColumnsUpdatedEnabled
        {
            get { return m_trackColumnsUpdatedEnabled; }
            set { m_trackColumnsUpdatedEnabled = value; }
        }

        /// <summary>
        /// Get or Set the name of the data space containing the clustered index/Heap
        /// </summary>
        public string DataSpaceName
        {
            get { return m_dataSpaceName; }
            set { m_dataSpaceName = ProcessStringField(SqlTypes.DataSpace, m_dataSpaceName, value); }
        }
        /// <summary>
        /// Get or Set the name of the data space containing the LOB data
        /// </summary>
        public string LobDataSpaceName
        {
            get { return m_lobDataSpaceName; }
            // If left empty, ResolveLinks may fill it with DefaultFileGroupName when the table has
            // a LOB column.
            set { m_lobDataSpaceName = ProcessStringField(SqlTypes.DataSpace, m_lobDataSpaceName, value); }
        }

        /// <summary>
        /// Get or Set the name of the data space containing the FILESTREAM data
        /// </summary>
        public string FilestreamDataSpaceName
        {
            get { return m_filestreamDataSpaceName; }
            set { m_filestreamDataSpaceName = ProcessStringField(SqlTypes.DataSpace, m_filestreamDataSpaceName, value); }
        }

        /// <summary>
        /// Stored without ProcessStringField; ResolveLinks copies it into the LOB data space name
        /// when it finds a LOB column and no LOB data space name is set.
        /// </summary>
        public string DefaultFileGroupName
        {
            get { return m_defaultFileGroupName; }
            set { m_defaultFileGroupName = value; }
        }

        /// <summary>
        /// Set or Get teh column ids for columns that are created in table
        /// </summary>
        public List<int> CreateColumnsIds
        {
            // The setter stores the caller's list reference, so later changes the caller makes to
            // that list are seen by ResolveLinks.
            get { return m_columns; }
            set { m_columns = value; }
        }
        /// <summary>
        /// Get or Set the list of partitions
        /// </summary>
        public List<Partition> Partitions
        {
            get { return m_partitions; }
            set { m_partitions = value; }
        }
        /// <summary>
        /// Get or Set the partition column object
        /// </summary>
        public PartitionColumn PartitionColumn
        {
            get { return m_partitionColumn; }
            set { m_partitionColumn = value; }
        }
        /// <summary>
        /// Get or Set the IsTrackedByCdc flag
        /// </summary>
        internal bool IsTrackedByCdc
        {
            get { return m_isTrackedByCdc; }
            set { m_isTrackedByCdc = value; }
        }
        /// <summary>
        /// Gets the is filetable.
        /// </summary>
        internal bool IsFiletable
        {
            get { return m_isFiletable; }
            set { m_isFiletable = value; }
        }
        /// <summary>
        /// Gets the filetable directory.
        /// </summary>
        internal string FiletableDirectory
        {
            get { return m_filetableDirectory; }
            set { m_filetableDirectory = value; }
        }
        /// <summary>
        /// Get/Set filetable collate
        /// </summary>
        internal string FiletableCollate
        {
            get { return m_filetableCollation; }
            set { m_filetableCollation = value; }
        }
        /// <summary>
        /// Is filetable enabled
        /// </summary>
        internal bool IsFiletableEnabled
        {
            get { return m_isFiletableEnabled; }
            set { m_isFiletableEnabled = value; }
        }

        internal string FileTablePrimaryKeyName
        {
            get { return m_fileTablePrimaryKeyName; }
            set { m_fileTablePrimaryKeyName = value; }
        }
        internal string FileTableStreamIdUniqueName
        {
            get { return m_fileTableStreamIdUniqueName; }
            set { m_fileTableStreamIdUniqueName = value; }
        }
        internal string FileTableFullPathUniqueName
        {
            get { return m_fileTableFullPathUniqueName; }
            set { m_fileTableFullPathUniqueName = value; }
        }

        /// <summary>
        /// Get/Set isMemoryOptimized
        /// </summary>
        internal bool IsMemoryOptimized
        {
            get { return m_isMemoryOptimized; }
            set { m_isMemoryOptimized = value; }
        }
        /// <summary>
        /// Get/Set durability attribute for In-Memory Memory Optimized tables
        /// </summary>
        internal string Durability
        {
            get
            {
                return m_durability;
            }
            set
            {
                m_durability = value;
            }
        }

        /// <summary>
        /// Get/Set table is external or native
        /// </summary>
        internal bool IsExternal
        {
            get
            {
                return m_isExternal;
            }
            set
            {
                m_isExternal = value;
            }
        }
        /// <summary>
        /// Get/Set data source name of external table
        /// </summary>
        internal string DataSourceName
        {
            get
            {
                return m_dataSourceName;
            }
            set
            {
                m_dataSourceName = value;
            }
        }
        /// <summary>
        /// Get/Set File format name of external table
        /// </summary>
        internal string FileFormatName
        {
            get
            {
                return m_fileFormatName;
            }
            set
            {
                m_fileFormatName = value;
            }
        }
        /// <summary>
        /// Get/Set Location name of external table
        /// </summary>
        internal string Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }
        /// <summary>
        /// Get/Set Reject Type of external table
        /// </summary>
        internal string RejectType
        {
            get
            {
                return m_rejectType;
            }
            set
            {
                m_rejectType = value;
            }
        }
        /// <summary>
        /// Get/Set Reject Value of external table
        /// </summary>
        internal string RejectValue
        {
            get
            {
                return m_rejectValue;
            }
            set
            {
                m_rejectValue = value;
            }
        }
        /// <summary>
        /// Get/Set Reject Sample Value of external table
        /// </summary>
        internal string RejectSampleValue
        {
            get
            {
                return m_rejectSampleValue;
            }
            set
            {
                m_rejectSampleValue = value;
            }
        }
        /// <summary>
        /// Get/Set Distribution Type name of external table
        /// </summary>
        internal string DistributionType
        {
            get
            {
                return m_distributionType;
            }
            set
            {
                m_distributionType = value;
            }
        }
        /// <summary>
        /// Get/Set sharding column name of external table
        /// </summary>
        internal string ShardingColumnName
        {
            get
            {
                return m_shardingColumnName;
            }
            set
            {
                m_shardingColumnName = value;
            }
        }
        /// <summary>
        /// Get/Set remote schema name
        /// </summary>
        internal string RemoteSchemaName
        {
            get
            {
                return m_remoteSchemaName;
            }
            set
            {
                m_remoteSchemaName = value;
            }
        }
        /// <summary>
        /// Get/Set remote table name
        /// </summary>
        internal string RemoteObjectName
        {
            get
            {
                return m_remoteObjectName;
            }
            set
            {
                m_remoteObjectName = value;
            }
        }
        /// <summary>
        /// Written to slot 30 of the tables row.
        /// </summary>
        public byte TemporalType { get => temporalType; set => temporalType = value; }
        public int HistoryTableId { get => historyTableId; set => historyTableId = value; }
        public bool IsDataConsistencyCheck
        {
            get { return isDataConsistencyCheck; }
            set { isDataConsistencyCheck = value; }
        }
        /// <summary>
        /// A lookup runs in ResolveLinks only when this is non-null and has a non-empty Name.
        /// </summary>
        public ObjectName HistoryTable { get => historyTable; set => historyTable = value; }
        public bool IsRemoteDataArchiveEnabled { get => isRemoteDataArchiveEnabled; set => isRemoteDataArchiveEnabled = value; }
        public string FilterPredicate { get => filterPredicate; set => filterPredicate = value; }
        public byte MigrationDirection { get => migrationDirection; set => migrationDirection = value; }
        public bool IsMigrationPaused { get => isMigrationPaused; set => isMigrationPaused = value; }
        public bool IsNode
        {
            get { return m_isNode; }
            set { m_isNode = value; }
        }
        public bool IsEdge
        {
            get { return m_isEdge; }
            set { m_isEdge = value; }
        }

        /// <summary>
        /// Id and name are taken from any DataObject, but the two flags change only when it is a
        /// DataSpace; otherwise the flags from an earlier call stay. IsPartitionScheme is true only
        /// when the data space's ObjectClass is PartitionScheme.
        /// </summary>
        public void SetDataSpaceObject(DataObject dataSpace)
        {
            m_dataSpaceId = dataSpace.Id;
            m_dataSpaceName = dataSpace.Name;
            DataSpace ds = dataSpace as DataSpace;
            if (ds != null)
            {
                m_dataSpaceIsDefault = ds.IsDefault;
                m_dataSpaceIsPartitionScheme = ds.ObjectClass == SqlTypes.PartitionScheme;
            }
        }

        /// <summary>
        /// Copies id, name and both flags from another data-space holder in one step, so the four
        /// values stay consistent with the source.
        /// </summary>
        public void CopyDataSpaceFrom(IDataSpaceObject otherObject)
        {
            m_dataSpaceId = otherObject.DataSpaceId;
            m_dataSpaceName = otherObject.DataSpaceName;
            m_dataSpaceIsDefault = otherObject.DataSpaceIsDefault;
            m_dataSpaceIsPartitionScheme = otherObject.DataSpaceIsPartitionScheme;
        }

        /// <summary>
        /// Save data for storage.
        /// </summary>
        /// <param name="values">Data array for store into store.</param>
        /// <param name="saveDataEnum">Mark type of object for storage </param>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // The tables case fills slots 0 to 49, so the array must hold at least 50 elements.
            // The two list cases write a row only when their flag is set, and return false to say
            // that no row was produced. Any other kind goes to the base class.
            switch (saveDataEnum)
            {
                case SaveDataEnum.tables:
                    values[0] = Id;
                    values[1] = m_dataSpaceId;
                    values[2] = m_lobDataSpaceId;
                    values[3] = m_identitySeed;
                    values[4] = m_identityIncrement;
                    values[5] = m_filestreamDataSpaceId;
                    // Slots 6 to 14 come from the constants above and are the same for every
                    // table.
                    values[6] = LOCK_ON_BULK_LOAD; //LOCK_ON_BULK_LOAD
                    values[7] = IS_REPLICATED; //IS_REPLICATED
                    values[8] = HAS_REPLICATION_FILTER; //HAS_REPLICATION_FILTER
                    values[9] = IS_MERGE_PUBLISHED; //IS_MERGE_PUBLISHED
                    values[10] = IS_SYNC_TRAN_SUBSCRIBED; //IS_SYNC_TRAN_SUBSCRIBED
                    values[11] = TEXT_IN_ROW_LIMIT; //TEXT_IN_ROW_LIMIT
                    values[12] = IS_ANSI_PADDING_ON; //IS_ANSI_PADDING_ON
                    values[13] = LARGE_VALUE_TYPES_OUT_OF_ROW; //LARGE_VALUE_TYPES_OUT_OF_ROW
                    values[14] = TABLE_ROWS; //TABLE_ROWS
                    values[15] = m_lockEscalation;
                    values[16] = m_changeTrackingEnabled;
                    values[17] = m_trackColumnsUpdatedEnabled;
                    // Slots 18 to 23 carry the CDC flag, then the data space name and flags, then
                    // the LOB and FILESTREAM data space names.
                    values[18] = IsTrackedByCdc;
                    values[19] = m_dataSpaceName;
                    values[20] = DataSpaceIsDefault;
                    values[21] = DataSpaceIsPartitionScheme;
                    values[22] = m_lobDataSpaceName;
                    values[23] = m_filestreamDataSpaceName;

                    values[24] = m_isFiletable;
                    values[25] = m_filetableDirectory;
                    values[26] = m_filetableCollation;
                    values[27] = m_isFiletableEnabled;
                    values[28] = m_isMemoryOptimized;
                    values[29] = m_durability;
                    // Slots 30 to 35 hold temporal and archive settings; slot 31 is always written
                    // as an empty string.
                    values[30] = TemporalType;
                    values[31] = "";
                    values[32] = HistoryTableId;
                    values[33] = IsRemoteDataArchiveEnabled;
                    values[34] = MigrationDirection;
                    values[35] = FilterPredicate;

                    // Slots 37, 38 and 44 hold ids resolved in ResolveLinks, which are 0 when
                    // resolution did not find the named object.
                    values[36] = m_isExternal;
                    values[37] = m_dataSourceId;
                    values[38] = m_fileFormatId;
                    values[39] = m_location;
                    values[40] = m_rejectType;
                    values[41] = m_rejectValue;
                    values[42] = m_rejectSampleValue;
                    values[43] = m_distributionType;
                    values[44] = m_shardingColumnId;
                    values[45] = m_remoteSchemaName;
                    values[46] = m_remoteObjectName;
                    values[47] = IsMigrationPaused;
                    values[48] = IsNode;
                    values[49] = IsEdge;
                    return true;
                case SaveDataEnum.fileTablesList:
                    // A one-column row holding only the table Id, produced for filetables alone.
                    if (m_isFiletable)
                    {
                        values[0] = Id;
                        return true;
                    }
                    return false;
                case SaveDataEnum.memoryOptimizedTablesList:
                    // A two-column row of Id and durability, produced for memory-optimized tables
                    // alone.
                    if (m_isMemoryOptimized)
                    {
                        values[0] = Id;
                        values[1] = m_durability;
                        return true;
                    }
                    return false;
                default:
                    break;

            }
            // Kinds not handled by the switch are passed to SqlObject.SaveData.
            return base.SaveData(values, saveDataEnum);
        }

        /// <summary>
        /// Resolve all link dependencies to objects.
        /// </summary>
        /// <param name="generate">Indicate that script are generated.</param>
        /// <param name="dependentObjects">Dependant objects.</param>
        /// <returns>true, for success dependences resolving</returns>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // A base failure ends resolution only while generating. Otherwise the lookups below
            // still run and can add their own dependent objects, and the method reaches its final
            // return true.
            if (!base.ResolveLinks(generate, dependentObjects))
                if (generate)
                    return false;

            //check if table has LOB columns and if LOB dataspace name is not set then default dataspace is used
            if (m_lobDataSpaceName == String.Empty)
            {
                // Walks this table's columns in the store and stops at the first created column
                // that needs LOB storage. For example, a column with NativeTypeId 231 and
                // MaxLength -1 sets the LOB data space name, while the same type with MaxLength
                // 100 is skipped. If DefaultFileGroupName is empty, the name stays empty and no
                // LOB lookup follows.
                foreach (TableColumn column in this.DataObjectsStore.FindAllSubObjects(SqlTypes.TableColumn, this.Id))
                {
                    if (m_columns.Contains(column.Id))
                    {
                        //text, ntext, image, xml
                        if (column.NativeTypeId == 35 || column.NativeTypeId == 99 ||
                            column.NativeTypeId == 34 || column.NativeTypeId == 241)
                        {
                            m_lobDataSpaceName = m_defaultFileGroupName;
                            break;
                        }
                        //varchar, nvarchar, varbinary
                        else if (column.NativeTypeId == 167 || column.NativeTypeId == 231 ||
                                 column.NativeTypeId == 165)
                        {
                            if (column.MaxLength == -1)
                            {
                                m_lobDataSpaceName = m_defaultFileGroupName;
                                break;
                            }
                        }
                    }
                }
            }
            // Looks up the named LOB data space and, if it is absent, asks the store to add a
            // filegroup with that name. Only if that also yields null is an error saved (when
            // generating) and a dependent object recorded; in that case resolution continues and
            // the id keeps its previous value.
            if (m_lobDataSpaceName != String.Empty)
            {
                DataObject lobDataSpace = this.DataObjectsStore.FindObject(SqlTypes.DataSpace, m_lobDataSpaceName);
                //if data space dont exists in data object store, but exists in the script, then 
                //is forced to set class to filegroup.
                if (lobDataSpace == null)
                    lobDataSpace = this.DataObjectsStore.AddFileGroup(m_lobDataSpaceName, true);
                if (lobDataSpace != null)
                    m_lobDataSpaceId = lobDataSpace.Id;
                else
                {
                    if (generate)
                        this.DataObjectsStore.SaveError(Resources.IgnoreObjectDataspaceNotFound, this.ObjectClass, this, m_lobDataSpaceName);
                    DataObject.AddDependentObject(dependentObjects, SqlTypes.DataSpace, m_lobDataSpaceName);
                }
            }

            // Same lookup, filegroup fallback and dependency recording as the LOB data space, for
            // the FILESTREAM data space and its id.
            if (m_filestreamDataSpaceName != String.Empty)
            {
                DataObject filestreamDataSpace = this.DataObjectsStore.FindObject(SqlTypes.DataSpace, m_filestreamDataSpaceName);
                //if data space dont exists in data object store, but exists in the script, then 
                //is forced to set class to filegroup.
                if (filestreamDataSpace == null)
                    filestreamDataSpace = this.DataObjectsStore.AddFileGroup(m_filestreamDataSpaceName, true);
                if (filestreamDataSpace != null)
                    m_filestreamDataSpaceId = filestreamDataSpace.Id;
                else
                {
                    if (generate)
                        this.DataObjectsStore.SaveError(Resources.IgnoreObjectDataspaceNotFound, this.ObjectClass, this, m_filestreamDataSpaceName);
                    DataObject.AddDependentObject(dependentObjects, SqlTypes.DataSpace, m_filestreamDataSpaceName);
                }
            }

            // A missing external data source records no error or dependency and only leaves
            // m_dataSourceId unchanged; the file format below works the same way.
            if (!string.IsNullOrEmpty(m_dataSourceName))
            {
                DataObject externalDataSource = this.DataObjectsStore.FindObject(SqlTypes.ExternalDataSource, m_dataSourceName);
                if (externalDataSource != null)
                    m_dataSourceId = externalDataSource.Id;
            }

            if (!string.IsNullOrEmpty(m_fileFormatName))
            {
                DataObject fileFormat = this.DataObjectsStore.FindObject(SqlTypes.ExternalFileFormat, m_fileFormatName);
                if (fileFormat != null)
                    m_fileFormatId = fileFormat.Id;
            }

            // A sharding column name that matches no column of this table leaves
            // m_shardingColumnId unchanged, with no error recorded.
            if (!string.IsNullOrEmpty(m_shardingColumnName))
            {
                // The sharding column is looked up by name among the columns of this table.
                DataObject shardingColumn = this.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, this.Id, m_shardingColumnName);
                if (shardingColumn != null)
                    m_shardingColumnId = shardingColumn.Id;
            }

            // Looks up the history table by schema and name. When it is found, its id is stored
            // and the found Table's temporalType is set to 1. That changes another object, so its
            // own tables row reflects the change only if it is saved after this table resolves.
            if (HistoryTable != null && !string.IsNullOrEmpty(HistoryTable.Name))
            {
                DataObject historyTable = this.DataObjectsStore.FindObject(SqlTypes.Table, HistoryTable.SchemaName, HistoryTable.Name);
                if (historyTable != null)
                {
                    HistoryTableId = historyTable.Id;
                    Table historyTableE = historyTable as Table;
                    if (historyTableE != null)
                        historyTableE.temporalType = 1;
                }
            }
            // Reaching this point returns true even when a data space could not be found; such
            // cases show only as saved errors and dependent objects.
            return true;
        }

    }
}
