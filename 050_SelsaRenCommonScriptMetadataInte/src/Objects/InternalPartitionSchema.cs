/*
 * An immutable row describing one partition-scheme destination. It captures the function, the
 * destination slot, the filegroup and the function fanout at construction, and writes them out for
 * the partition-schemas set.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class InternalPartitionSchema : DataObject
    {
        private readonly int funciton_id;
        private readonly int destination_id;
        private readonly int filegroup_id;
        private readonly string function_name;
        private readonly string filegroup_name;
        private readonly int fanout;

        public InternalPartitionSchema(
            DataObjectsStore dataObjectsStore, 
            int functionId, 
            string functionName,
            DataObject fileGroup, 
            int destinationId, 
            int functionFanout) :
            base(dataObjectsStore, SqlTypes.PartitionScheme)
        {
            funciton_id = functionId;
            destination_id = destinationId;
            // The filegroup's id and name are copied now, so later changes to that object are not
            // reflected; fileGroup must not be null.
            filegroup_id = fileGroup.Id;
            function_name = functionName;
            filegroup_name = fileGroup.Name;
            fanout = functionFanout;
        }

        public int FuncitonId => funciton_id;

        public int FilegroupId => filegroup_id;

        public int DestinationId => destination_id;

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.partitionsSchemas)
            {
                values[0] = Id;
                values[1] = funciton_id;
                values[2] = destination_id;
                values[3] = filegroup_id;
                // Null names become empty strings, so the row never carries null text.
                values[4] = function_name ?? string.Empty;
                values[5] = filegroup_name ?? string.Empty;
                values[6] = fanout;

                return true;
            }

            // Any other set writes nothing and returns false.
            return false;
        }
    }
}
