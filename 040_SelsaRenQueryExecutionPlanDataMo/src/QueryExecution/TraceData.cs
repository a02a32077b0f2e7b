namespace SelsaRen.QueryExecutionPlan.DataModel.QueryExecution
{
	using System;

	/// <summary>
	/// One raw trace column value (column id and its bytes) of an event.
	/// </summary>
	public class TraceData
	{
		public int? columnid { get; set; }

		public int? length { get; set; }

		public byte[] data { get; set; }

		public int AsInt32()
		{
			return BitConverter.ToInt32(data, 0);
		}

		public long AsInt64()
		{
			return data.Length >= 8 ? BitConverter.ToInt64(data, 0) : AsInt32();
		}
	}
}
