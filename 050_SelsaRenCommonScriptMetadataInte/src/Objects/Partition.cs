/*
 * Records one partition of an object's index by object id, index id, partition number and
 * compression text. These are written as a five-value row for the partitions set.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class Partition : DataObject, ISubObject
    {
        private int object_id;
        private int index_id;
        private int partition_number;
        /// <summary>
        /// Compression defaults to NONE until set.
        /// </summary>
        private string data_compression = "NONE";

        public Partition(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.Partition)
        {
            // Name stays empty; the ids identify the partition.
            Name = string.Empty;
        }

        public int IndexId
        {
            get => index_id;
            set => index_id = value;
        }

        public int PartitionNumber
        {
            get => partition_number;
            set => partition_number = value;
        }

        public string DataCompression
        {
            get => data_compression;
            set => data_compression = value;
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.partitions)
            {
                values[0] = Id;
                values[1] = object_id;
                values[2] = index_id;
                values[3] = partition_number;
                values[4] = data_compression;

                return true;
            }

            return false;
        }

        /// <summary>
        /// ParentId is backed by the object id field and written as the second value of the row.
        /// </summary>
        public int ParentId
        {
            get => object_id;
            set => object_id = value;
        }
    }
}
