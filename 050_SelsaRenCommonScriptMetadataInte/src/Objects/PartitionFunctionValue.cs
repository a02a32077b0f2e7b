/*
 * One boundary value of a partition function, created by the function's save step. It is written
 * as a four-value row of function id, boundary id, parameter id and value for the function-values
 * set.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class PartitionFunctionValue : DataObject
	{
		private int boundary_id;
		private int parameter_id;
		private object value;

		public PartitionFunctionValue(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Null)
		{
		}

		#region Properties
		public int BoundaryId
		{
			set { boundary_id = value; }
			get { return boundary_id; }
		}

		public int ParameterId
		{
			set { parameter_id = value; }
			get { return parameter_id; }
		}

		public object Value
		{
			set { this.value = value; }
			get { return value; }
		}

		#endregion 

		/// <summary>
		/// Id carries the owning function's id, so rows of one function are told apart only by
		/// BoundaryId.
		/// </summary>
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
