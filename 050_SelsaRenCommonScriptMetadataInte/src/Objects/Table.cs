/*
 * Models a user table as a metadata object and turns it into fixed-position value rows. Callers
 * fill the properties first. ResolveLinks then uses DataObjectsStore to turn the names of the LOB
 * and filestream data spaces, external data source, file format, sharding column and history table
 * into ids, adding a file group when a data space name is unknown. SaveData writes those ids, with
 * constant defaults, into the row layout that SaveDataEnum selects. ResolveLinks must therefore
 * run before SaveData, or the id fields stay at zero. CopyDataSpaceFrom and SetDataSpaceObject
 * share the primary data space with other objects.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Implements IDataSpaceObject so that its primary data space can be copied to or from any
    /// other object of that interface.
    /// </summary>
    internal class Table : SqlObject, IDataSpaceObject
    {
        #region Constants

        /// <summary>
        /// Fixed values that SaveData writes into the tables row; nothing changes them, so every
        /// saved table reports the same values in these slots.
        /// </summary>
        private const int IS_ANSI_PADDING_ON = 0;
        private const bool IS_REPLICATED = false;
        private const bool HAS_REPLICATION_FILTER = false;
        private const bool IS_SYNC_TRAN_SUBSCRIBED = false;
        private const bool IS_MERGE_PUBLISHED = false;
        private const bool LARGE_VALUE_TYPES_OUT_OF_ROW = false;
        private const bool LOCK_ON_BULK_LOAD = false;
        private const int TEXT_IN_ROW_LIMIT = 0;
        private const long TABLE_ROWS = 0;

        #endregion //Constants

        #region Fields

        /// <summary>
        /// Ids that ResolveLinks fills from the matching names; they stay zero when the name is
        /// empty or no object is found, and SaveData writes them as they stand.
        /// </summary>
        private int m_dataSourceId;
        /// <summary>
        /// Data space names start as empty strings rather than null, and ResolveLinks treats an
        /// empty name as no data space given.
        /// </summary>
        private string m_dataSpaceName = string.Empty;
        private int m_fileFormatId;
        private string m_filestreamDataSpaceName = string.Empty;
        private int m_lobDataSpaceId;
        private string m_lobDataSpaceName = string.Empty;
        private int m_shardingColumnId;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Sets the type code to "U" and copies the store's current quoted identifier and ANSI
        /// nulls settings, so the table keeps the values in effect when it was created.
        /// </summary>
        public Table(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.Table)
        {
            object_type = "U";
            IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
            IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Ids of the columns declared by the table's create statement; when ResolveLinks infers a
        /// LOB data space it considers only these columns.
        /// </summary>
        public List<int> CreateColumnsIds { get; set; } = new List<int>();
        /// <summary>
        /// File group name that becomes the LOB data space when no LOB data space was given and a
        /// qualifying column is found.
        /// </summary>
        public string DefaultFileGroupName { get; set; } = string.Empty;
        internal string Durability { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the other flags these two default to true, and SaveData writes them as set.
        /// </summary>
        internal bool IsFiletableEnabled { get; set; } = true;
        public bool IsMigrationPaused { get; set; } = true;
        /// <summary>
        /// Defaults to TABLE and is written unchanged into slot 15 of the tables row.
        /// </summary>
        public string LockEscalation { get; set; } = "TABLE";
        /// <summary>
        /// Starts at 1; the private setter means only CopyDataSpaceFrom and SetDataSpaceObject
        /// change it.
        /// </summary>
        public int DataSpaceId { get; private set; } = 1;
        public List<Partition> Partitions { get; set; } = new List<Partition>();

        /// <summary>
        /// Gets or sets whether data change tracking is enabled.
        /// </summary>
        public bool ChangeTrackingEnabled { get; set; }

        internal string DataSourceName { get; set; }
        internal string DistributionType { get; set; }
        internal string FileFormatName { get; set; }
        internal string FiletableCollate { get; set; }
        internal string FiletableDirectory { get; set; }
        internal string FileTableFullPathUniqueName { get; set; }
        internal string FileTablePrimaryKeyName { get; set; }
        internal string FileTableStreamIdUniqueName { get; set; }
        public string FilterPredicate { get; set; }

        /// <summary>
        /// History table
        /// </summary>
        public ObjectName HistoryTable { get; set; }

        public int HistoryTableId { get; set; }
        public decimal IdentityIncrement { get; set; }
        public decimal IdentitySeed { get; set; }

        /// <summary>
        /// Gets or sets whether datal consitency check is on. The check defined on the table will be executed on 
        /// each write operation and will fail if the data has errors.
        /// </summary>
        public bool IsDataConsistencyCheck { get; set; }

        public bool IsEdge { get; set; }
        internal bool IsExternal { get; set; }
        internal bool IsFiletable { get; set; }
        internal bool IsMemoryOptimized { get; set; }
        public bool IsNode { get; set; }

        /// <summary>
        /// Gets or sets whether remote data archiving is enabled for the table.
        /// </summary>
        public bool IsRemoteDataArchiveEnabled { get; set; }

        internal bool IsTrackedByCdc { get; set; }

        public string LobDataSpaceName
        {
            get => m_lobDataSpaceName;
            set => m_lobDataSpaceName = ProcessStringField(SqlTypes.DataSpace, m_lobDataSpaceName, value);
        }

        internal string Location { get; set; }
        public byte MigrationDirection { get; set; }
        internal string RejectSampleValue { get; set; }
        internal string RejectType { get; set; }
        internal string RejectValue { get; set; }
        internal string RemoteObjectName { get; set; }
        internal string RemoteSchemaName { get; set; }
        internal string ShardingColumnName { get; set; }
        public byte TemporalType { get; set; }

        /// <summary>
        /// Gets or sets whether column update tracking is on. The detailed information about the columns that were modified is recorded when data 
        /// is updated.
        /// </summary>
        public bool TrackColumnsUpdatedEnabled { get; set; }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Copies the id, name and both flags from another data space object. It writes the name
        /// field directly, so ProcessStringField is not applied to the copied name.
        /// </summary>
        public void CopyDataSpaceFrom(IDataSpaceObject otherObject)
        {
            DataSpaceId = otherObject.DataSpaceId;
            m_dataSpaceName = otherObject.DataSpaceName;

            DataSpaceIsDefault = otherObject.DataSpaceIsDefault;
            DataSpaceIsPartitionScheme = otherObject.DataSpaceIsPartitionScheme;
        }

        #endregion //Methods

        #region Data Space

        public bool DataSpaceIsDefault { get; private set; }
        public bool DataSpaceIsPartitionScheme { get; private set; }
        public string DataSpaceName
        {
            get => m_dataSpaceName;
            set => m_dataSpaceName = ProcessStringField(SqlTypes.DataSpace, m_dataSpaceName, value);
        }
        public int FilestreamDataSpaceId { get; set; }
        public string FilestreamDataSpaceName
        {
            get => m_filestreamDataSpaceName;
            set => m_filestreamDataSpaceName = ProcessStringField(SqlTypes.DataSpace, m_filestreamDataSpaceName, value);
        }
        public PartitionColumn PartitionColumn { get; set; }

        /// <summary>
        /// Takes the id and name from any DataObject, but takes the default and partition scheme
        /// flags only from a DataSpace; for any other object the flags keep their previous values.
        /// </summary>
        public void SetDataSpaceObject(DataObject dataSpace)
        {
            DataSpaceId = dataSpace.Id;
            m_dataSpaceName = dataSpace.Name;

            var o = dataSpace as DataSpace;
            if (o != null)
            {
                DataSpaceIsDefault = o.IsDefault;
                DataSpaceIsPartitionScheme = o.ObjectClass == SqlTypes.PartitionScheme;
            }
        }

        #endregion //Data Space

        #region Inherited Methods

        /// <summary>
        /// Turns names into ids. A base failure stops the method only when generate is true;
        /// otherwise it goes on, so every missing dependency still lands in dependentObjects. Any
        /// call that gets past that check returns true.
        /// </summary>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            //Dependable data
            if (!base.ResolveLinks(generate, dependentObjects))
                if (generate) return false;

            // When no LOB data space was given, one is inferred: the first created column of a
            // qualifying type makes DefaultFileGroupName the LOB data space.
            if (m_lobDataSpaceName == string.Empty)
            {
                foreach (var obj in DataObjectsStore.FindAllSubObjects(SqlTypes.TableColumn, Id))
                {
                    var column = (TableColumn)obj;
                    // Columns found in the store but not listed in CreateColumnsIds are skipped,
                    // so they never trigger the inference.
                    if (!CreateColumnsIds.Contains(column.Id)) continue;

                    //Set the LOB Data Space to the Text/Image Data Space
                    if (column.NativeTypeId is 35 or 99 or 34 or 241)
                    {
                        // Any column in the first group of type ids qualifies at once and ends the
                        // search.
                        m_lobDataSpaceName = DefaultFileGroupName;
                        break;
                    }

                    //Set the LOB Data Space to the Text/Image Data Space
                    if (column.NativeTypeId is 167 or 231 or 165)
                    {
                        // For the second group of type ids only a MaxLength of -1 qualifies. For
                        // example, a column of one of these types with MaxLength 50 is skipped and
                        // the loop moves to the next column.
                        if (column.MaxLength != -1) continue;

                        m_lobDataSpaceName = DefaultFileGroupName;
                        break;
                    }
                }
            }

            //1a. Try to find a Data Space
            if (m_lobDataSpaceName != string.Empty)
            {
                // Looks the name up and, if it is absent, asks the store to add a file group by
                // that name; the error and the dependency are recorded only when both calls return
                // null.
                var dataSpace = DataObjectsStore.FindObject(SqlTypes.DataSpace, m_lobDataSpaceName) ??
                                DataObjectsStore.AddFileGroup(m_lobDataSpaceName, true);

                if (dataSpace != null)
                    m_lobDataSpaceId = dataSpace.Id;
                else
                {
                    if (generate)
                        DataObjectsStore.SaveError($"{ObjectClass} {this} ignored. Data space [{m_lobDataSpaceName}] not " + "found.");
                    // The dependency is recorded whatever generate is, while the error is logged
                    // only in generate mode.
                    AddDependentObject(dependentObjects, SqlTypes.DataSpace, m_lobDataSpaceName);
                }
            }

            // Same lookup-or-add sequence for the filestream data space, with the result going
            // into FilestreamDataSpaceId.
            if (m_filestreamDataSpaceName != string.Empty)
            {
                var dataSpace = DataObjectsStore.FindObject(SqlTypes.DataSpace, m_filestreamDataSpaceName) ??
                                DataObjectsStore.AddFileGroup(m_filestreamDataSpaceName, true);

                if (dataSpace != null)
                    FilestreamDataSpaceId = dataSpace.Id;
                else
                {
                    if(generate)
                        DataObjectsStore.SaveError($"{ObjectClass} {this} ignored. Data space [{m_filestreamDataSpaceName}] not " +"found.");
                    AddDependentObject(dependentObjects, SqlTypes.DataSpace, m_filestreamDataSpaceName);
                }
            }

            if (!string.IsNullOrEmpty(DataSourceName))
            {
                // The data source, file format and sharding column lookups are silent: a missing
                // object leaves the id at its current value and records neither an error nor a
                // dependency.
                var dataobject = DataObjectsStore.FindObject(SqlTypes.ExternalDataSource, DataSourceName);
                if (dataobject != null)
                    m_dataSourceId = dataobject.Id;
            }

            if (!string.IsNullOrEmpty(FileFormatName))
            {
                var dataobject = DataObjectsStore.FindObject(SqlTypes.ExternalFileFormat, FileFormatName);
                if (dataobject != null)
                    m_fileFormatId = dataobject.Id;
            }

            if (!string.IsNullOrEmpty(ShardingColumnName))
            {
                // The sharding column is looked up by name among this table's own columns.
                var dataobject = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, Id, ShardingColumnName);
                if (dataobject != null)
                    m_shardingColumnId = dataobject.Id;
            }

            // A named history table is looked up by schema and name. When it is found and is a
            // Table, its TemporalType is set to 1, so resolving this table also changes the row
            // the history table will save.
            if (HistoryTable != null && !string.IsNullOrEmpty(HistoryTable.Name))
            {
                var dataobject = DataObjectsStore.FindObject(SqlTypes.Table, HistoryTable.SchemaName, HistoryTable.Name);
                if (dataobject != null)
                {
                    HistoryTableId = dataobject.Id;
                    if (dataobject is Table historyTableObject)
                        historyTableObject.TemporalType = 1;
                }
            }

            return true;
        }

        /// <summary>
        /// Fills values by position for the requested row kind. It returns false when this table
        /// has no row of that kind, so the caller can skip it, and passes every other kind to the
        /// base class. The tables layout uses slots 0 to 49, so the array must hold at least 50
        /// entries.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            switch (saveDataEnum)
            {
                case SaveDataEnum.tables:
                    values[0] = Id;
                    values[1] = DataSpaceId;
                    values[2] = m_lobDataSpaceId;
                    values[3] = IdentitySeed;
                    values[4] = IdentityIncrement;
                    values[5] = FilestreamDataSpaceId;
                    values[6] = IS_REPLICATED;
                    values[7] = IS_SYNC_TRAN_SUBSCRIBED;
                    values[8] = HAS_REPLICATION_FILTER;
                    values[9] = LARGE_VALUE_TYPES_OUT_OF_ROW;
                    values[10] = LOCK_ON_BULK_LOAD;
                    values[11] = TEXT_IN_ROW_LIMIT;
                    values[12] = IS_ANSI_PADDING_ON;
                    values[13] = IS_MERGE_PUBLISHED;
                    values[14] = TABLE_ROWS;
                    values[15] = LockEscalation;
                    values[16] = ChangeTrackingEnabled;
                    values[17] = TrackColumnsUpdatedEnabled;
                    values[18] = IsTrackedByCdc;
                    // Data space names are written next to their ids, so the row carries both
                    // forms.
                    values[19] = m_dataSpaceName;
                    values[20] = DataSpaceIsDefault;
                    values[21] = DataSpaceIsPartitionScheme;
                    values[22] = m_lobDataSpaceName;
                    values[23] = m_filestreamDataSpaceName;
                    values[24] = IsFiletable;
                    values[25] = FiletableDirectory;
                    values[26] = FiletableCollate;
                    values[27] = IsFiletableEnabled;
                    values[28] = IsMemoryOptimized;
                    values[29] = Durability;
                    values[30] = TemporalType; //0 - NON_TEMPORAL_TABLE, 2 - SYSTEM_VERSIONED_TEMPORAL_TABLE 
                    // For tables the parent object name is always written as an empty string.
                    values[31] = ""; //parendObjectName
                    values[32] = HistoryTableId; //historyTableId
                    values[33] = IsRemoteDataArchiveEnabled;
                    values[34] = MigrationDirection;
                    values[35] = FilterPredicate;
                    values[36] = IsExternal;
                    values[37] = m_dataSourceId;
                    values[38] = m_fileFormatId;
                    values[39] = Location;
                    values[40] = RejectType;
                    values[41] = RejectValue;
                    values[42] = RejectSampleValue;
                    values[43] = DistributionType;
                    values[44] = m_shardingColumnId;
                    values[45] = RemoteSchemaName;
                    values[46] = RemoteObjectName;
                    values[47] = IsMigrationPaused;
                    values[48] = IsNode;
                    values[49] = IsEdge;
                    return true;

                case SaveDataEnum.fileTablesList:
                    // Only filetables produce a row in this list; every other table returns false
                    // without touching values.
                    if (!IsFiletable) return false;

                    values[0] = Id;
                    return true;

                case SaveDataEnum.memoryOptimizedTablesList:
                    // Only memory-optimized tables produce a row here, made of the id and the
                    // durability text.
                    if (!IsMemoryOptimized) return false;

                    values[0] = Id;
                    values[1] = Durability;
                    return true;

                default:
                    return base.SaveData(values, saveDataEnum);
            }
        }

        #endregion //Inherited Methods
    }
}
