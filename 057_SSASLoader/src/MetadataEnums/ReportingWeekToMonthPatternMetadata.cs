namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three week-to-month patterns: Weeks445 is 0, Weeks454 is 1, Weeks544 is 2.
	/// </summary>
	public enum ReportingWeekToMonthPatternMetadata
	{
		Weeks445,
		Weeks454,
		Weeks544
	}
}
