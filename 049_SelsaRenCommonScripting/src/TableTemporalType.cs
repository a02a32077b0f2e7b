namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Values of sys.tables.temporal_type.
	/// </summary>
	public static class TableTemporalType
	{
		public const int NonTemporal = 0;
		public const int HistoryTable = 1;
		public const int SystemVersionedTemporal = 2;
	}

	/// <summary>
	/// Values of sys.columns.generated_always_type.
	/// </summary>
	public static class TemporalColumnGeneratedAlwaysType
	{
		public const byte NotApplicable = 0;
		public const byte AsRowStart = 1;
		public const byte AsRowEnd = 2;
	}
}
