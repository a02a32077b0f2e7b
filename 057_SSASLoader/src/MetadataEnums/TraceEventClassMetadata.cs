namespace SSASLoader.MetadataEnums
{
	public enum TraceEventClassMetadata
	{
		AuditLogin = 1,
		AuditLogout = 2,
		AuditServerStartsAndStops = 4,
		ProgressReportBegin = 5,
		ProgressReportEnd = 6,
		ProgressReportCurrent = 7,
		ProgressReportError = 8,
		QueryBegin = 9,
		QueryEnd = 10,
		CommandBegin = 15,
		CommandEnd = 16,
		Error = 17
	}
}
