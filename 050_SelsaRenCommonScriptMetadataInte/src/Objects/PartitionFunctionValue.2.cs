/*
 * Holds one boundary value of a partition function: an Id set to the function's id, the boundary
 * number, the parameter id and the converted value. It is written as a four-value row for
 * partitionFunctionsValues.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class PartitionFunctionValue : DataObject
	{
		int boundary_id;
		int parameter_id;
		object value;

		public PartitionFunctionValue(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Null)
		{
		}

		public int BoundaryId { get { return boundary_id; } set { boundary_id = value; } }
		public int ParameterId { get { return parameter_id; } set { parameter_id = value; } }
		/// <summary>
		/// this.value distinguishes the field from the setter's implicit value parameter.
		/// </summary>
		public object Value { get { return this.value; } set { this.value = value; } }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.partitionFunctionsValues)
			{
				values[0] = Id;
				values[1] = BoundaryId;
				values[2] = ParameterId;
				values[3] = Value;
				return true;
			}
			return false;
		}
	}
}
