namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two fiscal year naming choices; CalendarYearName is the zero value.
	/// </summary>
	public enum FiscalYearNameMetadata
	{
		CalendarYearName,
		NextCalendarYearName
	}
}
