/*
 * Carries the full option set of an index or of a primary-key or unique constraint. That covers
 * lock, fill and padding options, clustering, the spatial grid and bounding box, hash buckets,
 * columnstore, compression and the data space the index lives in. The PK and UQ flags also pick
 * the object type code when none is set, and a primary key implies unique and clustered. SaveData
 * writes the index row for the indexes set and a named-constraint row for the subobjects set. For
 * any other set it defers to the base class, but only for PK or UQ objects. DefineId hands out the
 * next index id per table on demand.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Loaders;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class IndexConstraint : SqlObject, ISubObject, IIndex, IDataSpaceObject, IHashIndex
    {
        #region Fields

        /// <summary>
        /// Row and page locks default to allowed; only the explicit setters turn them off.
        /// </summary>
        private bool m_allowRowLocks = true;
        private bool m_allowPageLocks = true;
        private int m_indexId;
        private bool m_isUnique;
        private byte m_fillFactor;
        private bool m_isPadded;
        private bool m_ignoreDupKey;
        private bool m_noRecompute;
        /// <summary>
        /// -1 marks that no data space has been assigned through SetDataSpaceObject or
        /// CopyDataSpaceFrom.
        /// </summary>
        private int m_dataSpaceId = -1;
        private bool m_isDisabled;
        private bool m_isPrimaryKey;
        /// <summary>
        /// Stored as 0 or 1 rather than as a bool, and SaveData writes this int directly into the
        /// index row.
        /// </summary>
        private int m_isClustered;
        private bool m_isUniqueConstraint;
        private double m_boundingBoxXmin;
        private double m_boundingBoxYmin;
        private double m_boundingBoxXmax;
        private double m_boundingBoxYmax;
        private string m_level1Grid = string.Empty;
        private string m_level2Grid = string.Empty;
        private string m_level3Grid = string.Empty;
        private string m_level4Grid = string.Empty;
        private int m_cellsPerObject;
        private bool m_isSpatialIndex;
        private string m_spatialIndexType = string.Empty;
        private string m_filter = string.Empty;
        private bool m_isColumnstoreIndex;
        /// <summary>
        /// Assumed to be the default until a DataSpace object says otherwise.
        /// </summary>
        private bool m_dataSpaceIsDefault = true;
        private bool m_dataSpaceIsPartitionScheme;
        private string m_dataSpaceName = string.Empty;
        private List<Partition> m_partitions = new List<Partition>();
        private PartitionColumn m_partitionColumn;
        private int m_bucketCount;
        private bool m_isHashIndex;
        private int m_compressionDelay;
        private byte m_dataCompression;
        

        #endregion Fields

        public IndexConstraint(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Index)
        { }

        #region Properties

        /// <summary>
        /// Shares the base ParentId, so Index.TableId and this property read and write the same
        /// value.
        /// </summary>
        public int ParentTableId
        {
            get => ParentId;
            set => ParentId = value;
        }

        public bool IsUnique
        {
            get => m_isUnique;
            set => m_isUnique = value;
        }

        /// <summary>
        /// The checks run in precedence order: hash first, then columnstore, then spatial, then
        /// clustered versus nonclustered. A clustered hash index therefore still yields 7, because
        /// the hash test comes first.
        /// </summary>
        public byte IndexType
        {
            get
            {
                if (m_isHashIndex) {return 7;}

                if (IsColumnstoreIndex)
                {
                    // index_type in sys.indexes: 5 - Clustered columnstore index, 6 - Nonclustered columnstore index.
                    return (byte) (IsClustered ? 5 : 6);
                }

                if (IsSpatialIndex) {return 4;}

                return IsClustered ? (byte) 1 : (byte) 2;
            }
        }

        public byte FillFactor
        {
            get => m_fillFactor;
            set => m_fillFactor = value;
        }

        public bool IsPadded
        {
            get => m_isPadded;
            set => m_isPadded = value;
        }

        public bool IgnoreDupKey
        {
            get => m_ignoreDupKey;
            set => m_ignoreDupKey = value;
        }

        public bool NoRecompute
        {
            get => m_noRecompute;
            set => m_noRecompute = value;
        }

        public bool AllowRowLocks
        {
            get => m_allowRowLocks;
            set => m_allowRowLocks = value;
        }

        public bool AllowPageLocks
        {
            get => m_allowPageLocks;
            set => m_allowPageLocks = value;
        }

        public int DataSpaceId => m_dataSpaceId;

        public bool DataSpaceIsDefault => m_dataSpaceIsDefault;

        public bool DataSpaceIsPartitionScheme => m_dataSpaceIsPartitionScheme;

        public string DataSpaceName
        {
            get => m_dataSpaceName;
            // Routed through ProcessStringField with the data-space kind, whereas
            // SetDataSpaceObject and CopyDataSpaceFrom write the field directly.
            set => m_dataSpaceName = ProcessStringField(SqlTypes.DataSpace, m_dataSpaceName, value);
        }

        public bool IsDisabled
        {
            get => m_isDisabled;
            set => m_isDisabled = value;
        }

        public bool IsPrimaryKey
        {
            get => m_isPrimaryKey;
            set
            {
                // Setting true also forces unique and clustered; setting false leaves both as they
                // were.
                m_isPrimaryKey = value;

                if (value)
                {
                    m_isUnique = true;
                    IsClustered = true;
                }

                // This only fills an empty type code, so if IsUniqueConstraint was set first the
                // code stays UQ.
                if (string.IsNullOrEmpty(object_type) && m_isPrimaryKey) { object_type = "PK"; }
            }
        }

        public bool IsClustered
        {
            // Any stored value other than 1 reads as not clustered.
            get => m_isClustered == 1;
            set => m_isClustered = value ? 1 : 0;
        }

        public bool IsUniqueConstraint
        {
            get => m_isUniqueConstraint;
            set
            {
                m_isUniqueConstraint = value;

                // UQ is chosen only when no type code exists yet and the object is not already a
                // primary key.
                if (string.IsNullOrEmpty(object_type) && m_isUniqueConstraint && !m_isPrimaryKey)
                {
                    object_type = "UQ";
                }
            }
        }

        public double BoundingBoxXmin
        {
            get => m_boundingBoxXmin;
            set => m_boundingBoxXmin = value;
        }

        public double BoundingBoxYmin
        {
            get => m_boundingBoxYmin;
            set => m_boundingBoxYmin = value;
        }

        public double BoundingBoxXmax
        {
            get => m_boundingBoxXmax;
            set => m_boundingBoxXmax = value;
        }

        public string Level1Grid
        {
            get => m_level1Grid;
            set => m_level1Grid = value;
        }

        public string Level2Grid
        {
            get => m_level2Grid;
            set => m_level2Grid = value;
        }

        public string Level3Grid
        {
            get => m_level3Grid;
            set => m_level3Grid = value;
        }

        public string Level4Grid
        {
            get => m_level4Grid;
            set => m_level4Grid = value;
        }

        public int CellsPerObject
        {
            get => m_cellsPerObject;
            set => m_cellsPerObject = value;
        }

        public bool IsSpatialIndex
        {
            get => m_isSpatialIndex;
            set => m_isSpatialIndex = value;
        }

        public string SpatialIndexType
        {
            get => m_spatialIndexType;
            set => m_spatialIndexType = value;
        }

        public bool IsColumnstoreIndex
        {
            get => m_isColumnstoreIndex;
            set => m_isColumnstoreIndex = value;
        }

        public string Filter
        {
            get => m_filter;
            set => m_filter = value;
        }

        public double BoundingBoxYmax
        {
            get => m_boundingBoxYmax;
            set => m_boundingBoxYmax = value;
        }

        public int IndexId
        {
            get => m_indexId;
            set => m_indexId = value;
        }

        /// <summary>
        /// Filestream data space is not tracked: reads give 0 and writes are discarded.
        /// </summary>
        public int FilestreamDataSpaceId
        {
            get => 0;
            set { }
        }

        /// <summary>
        /// Likewise, reads give null and writes are discarded.
        /// </summary>
        public string FilestreamDataSpaceName
        {
            get => null;
            set { }
        }

        /// <summary>
        /// The list starts empty and can be replaced wholesale through the setter.
        /// </summary>
        public List<Partition> Partitions
        {
            get => m_partitions;
            set => m_partitions = value;
        }

        public PartitionColumn PartitionColumn
        {
            get => m_partitionColumn;
            set => m_partitionColumn = value;
        }

        public bool IsHashIndex
        {
            get => m_isHashIndex;
            set => m_isHashIndex = value;
        }

        public int BucketCount
        {
            get => m_bucketCount;
            set => m_bucketCount = value;
        }

        public int CompressionDelay
        {
            get => m_compressionDelay;
            set => m_compressionDelay = value;
        }

        public byte DataCompression
        {
            get => m_dataCompression;
            set => m_dataCompression = value;
        }
        
        #endregion Properties

        #region DataObject members

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // There are three outcomes. The indexes set writes the option row, the subobjects set
            // writes a constraint-name row, and every other set falls through to the PK/UQ check
            // at the end.
            if (saveDataEnum != SaveDataEnum.subobjects)
            {
                if (saveDataEnum == SaveDataEnum.indexes)
                {
                    // Positions 0 to 32 are fixed, so inserting a field here shifts every later
                    // column of the row.
                    values[0] = ParentTableId;
                    values[1] = m_indexId;
                    values[2] = Name;
                    values[3] = m_isUnique;
                    // Derived from the hash, columnstore, spatial and clustered flags at save
                    // time, not stored.
                    values[4] = IndexType;
                    values[5] = m_fillFactor;
                    values[6] = m_isPadded;
                    values[7] = m_ignoreDupKey;
                    values[8] = m_noRecompute;
                    values[9] = m_allowRowLocks;
                    values[10] = m_allowPageLocks;
                    values[11] = m_dataSpaceId;
                    values[12] = m_isDisabled;
                    values[13] = m_isPrimaryKey;
                    values[14] = m_isClustered;
                    values[15] = m_isUniqueConstraint;
                    values[16] = m_boundingBoxXmin;
                    values[17] = m_boundingBoxYmin;
                    values[18] = m_boundingBoxXmax;
                    values[19] = m_boundingBoxYmax;
                    values[20] = m_level1Grid;
                    values[21] = m_level2Grid;
                    values[22] = m_level3Grid;
                    values[23] = m_level4Grid;
                    values[24] = m_cellsPerObject;
                    values[25] = m_isSpatialIndex;
                    values[26] = m_spatialIndexType;
                    values[27] = m_filter;
                    values[28] = m_dataSpaceName;
                    values[29] = m_dataSpaceIsDefault;
                    values[30] = m_bucketCount;
                    values[31] = m_compressionDelay;
                    values[32] = m_dataCompression;

                    return true;
                }
            }
            else
            {
                //constraint names does not have parent_id
                if (ParentId != 0 && ObjectType != null)
                {
                    values[0] = Id;
                    values[1] = Name;
                    values[2] = ObjectType;
                    values[3] = ParentId;
                    // The parent object's name and schema are looked up in the store at save time,
                    // not cached.
                    values[4] = DataObjectsStore.FindObjectNameById(ParentId);
                    values[5] = DataObjectsStore.FindObjectSchemaNameById(ParentId);

                    return true;
                }

                return false;
            }

            // Short-circuits: for plain indexes the base SaveData is never called and false is
            // returned.
            return (object_type == "PK" || object_type == "UQ") && base.SaveData(values, saveDataEnum);
        }

        #endregion DataObject members

        #region Internal methods

        internal void SetSpatialIndexGrid(bool useAutoGrid, bool updateCellPerObject)
        {
            // Auto grid clears all four level strings and, when asked, sets 8 cells per object; a
            // manual grid sets every level to MEDIUM and 16 cells. With updateCellPerObject false,
            // the current CellsPerObject is kept.
            if (useAutoGrid)
            {
                //auto grid
                m_level1Grid = string.Empty;
                m_level2Grid = string.Empty;
                m_level3Grid = string.Empty;
                m_level4Grid = string.Empty;

                if (updateCellPerObject) {m_cellsPerObject = 8;}
            }
            else
            {
                m_level1Grid = "MEDIUM";
                m_level2Grid = "MEDIUM";
                m_level3Grid = "MEDIUM";
                m_level4Grid = "MEDIUM";

                if (updateCellPerObject) {m_cellsPerObject = 16;}
            }
        }

        /// <summary>
        /// Takes the id and name from any DataObject. The default and partition-scheme flags change
        /// only for a DataSpace; otherwise they keep their previous values.
        /// </summary>
        public void SetDataSpaceObject(DataObject dataSpace)
        {
            m_dataSpaceId = dataSpace.Id;
            m_dataSpaceName = dataSpace.Name;

            if (dataSpace is DataSpace ds)
            {
                m_dataSpaceIsDefault = ds.IsDefault;
                m_dataSpaceIsPartitionScheme = ds.ObjectClass == SqlTypes.PartitionScheme;
            }
        }

        #endregion Internal methods

        #region IDataSpaceObject Members

        /// <summary>
        /// Copies all four data-space values, so both objects report the same data space
        /// afterwards.
        /// </summary>
        public void CopyDataSpaceFrom(IDataSpaceObject otherObject)
        {
            m_dataSpaceId = otherObject.DataSpaceId;
            m_dataSpaceName = otherObject.DataSpaceName;
            m_dataSpaceIsDefault = otherObject.DataSpaceIsDefault;
            m_dataSpaceIsPartitionScheme = otherObject.DataSpaceIsPartitionScheme;
        }

        internal void DefineId()
        {
            // Assigns only when the parent table is known and no id is set yet, so repeated calls
            // keep the first id. Numbering is per table, through the loader and the store.
            if (ParentTableId != 0 && IndexId == 0)
            {
                IndexId = PrimaryUniqueConstraintLoader.GetNextId(ParentTableId, DataObjectsStore);
            }
        }

        #endregion
    }
}
