/*
 * Holds one table's I/O and timing figures. The read counts, scan count and table name use
 * SqlInt32 and SqlString so they can be SQL null, while CpuTime and Duration are plain ints that
 * default to zero.
 */
namespace SelsaRen.QueryExecutionPlan.DataModel
{
	using System.Data.SqlTypes;

	using GalaSoft.MvvmLight;

	public class SqlStatisticsIoDef : BindingAndDisposable
	{
		public int CpuTime { get; set; }
		public int Duration { get; set; }
		public SqlInt32 LobLogicalReads { get; set; }
		public SqlInt32 LobPhysicalReads { get; set; }
		public SqlInt32 LobReadAheadReads { get; set; }
		public SqlInt32 LogicalReads { get; set; }
		public SqlInt32 PhysicalReads { get; set; }
		public SqlInt32 ReadAheadReads { get; set; }
		public SqlInt32 ScanCount { get; set; }
		public SqlString TableName { get; set; }
	}
}
