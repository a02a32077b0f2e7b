/*
 * Describes one partition of an object's index, with its partition number and a compression
 * setting that defaults to NONE. It is written as a five-value row for partitions.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class Partition : DataObject, ISubObject
	{
		/// <summary>
		/// object_id is read and written only through ParentId.
		/// </summary>
		int object_id;
		int index_id;
		int partition_number;
		string data_compression = "NONE";

		public Partition(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Partition)
		{
			this.Name = string.Empty;
		}

		public int IndexId { get { return index_id; } set { index_id = value; } }
		public int PartitionNumber { get { return partition_number; } set { partition_number = value; } }
		public string DataCompression { get { return data_compression; } set { data_compression = value; } }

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
		/// ParentId is the owning object's id and is saved in the second slot.
		/// </summary>
		public int ParentId
		{
			get { return object_id; }
			set { object_id = value; }
		}
	}
}
