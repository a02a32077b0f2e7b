/*
 * Holds one row of partition-scheme placement: the function, a destination number and the
 * filegroup chosen for it. These are copied at construction from the function and filegroup
 * objects and written out only when partitionsSchemas rows are requested.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class InternalPartitionSchema : DataObject
	{
		int funciton_id;
		int destination_id;
		int filegroup_id;
		string function_name;
		string filegroup_name;
		int fanout;

		public InternalPartitionSchema(DataObjectsStore dataObjectsStore, int functionId, string functionName, DataObject fileGroup, int destinationId,
			int functionFanout)
			: base(dataObjectsStore, SqlTypes.PartitionScheme)
		{
			funciton_id = functionId;
			destination_id = destinationId;
			// Only the filegroup's Id and Name are copied, so later changes to that object are not
			// reflected here.
			filegroup_id = fileGroup.Id;
			function_name = functionName;
			filegroup_name = fileGroup.Name;
			fanout = functionFanout;
		}

		public int FuncitonId { get { return funciton_id; } }
		public int FilegroupId { get { return filegroup_id; } }
		public int DestinationId { get { return destination_id; } }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.partitionsSchemas)
			{
				values[0] = Id;
				values[1] = funciton_id;
				values[2] = destination_id;
				values[3] = filegroup_id;
				// Null names are written as empty strings.
				values[4] = ((function_name == null) ? string.Empty : function_name);
				values[5] = ((filegroup_name == null) ? string.Empty : filegroup_name);
				values[6] = fanout;
				return true;
			}
			return false;
		}
	}
}
