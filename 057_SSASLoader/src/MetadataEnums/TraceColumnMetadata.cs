namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Trace column codes with gaps: EventClass 0 through ObjectReference 15, Severity 22 through
	/// ConnectionId 25, DatabaseName 28, NtUserName 32 and NtDomainName 33, ClientHostName 35
	/// through ApplicationName 37, and SessionId 39 through RequestProperties 45. The skipped
	/// numbers have no name.
	/// </summary>
	public enum TraceColumnMetadata
	{
		EventClass,
		EventSubclass,
		CurrentTime,
		StartTime,
		EndTime,
		Duration,
		CpuTime,
		JobId,
		SessionType,
		ProgressTotal,
		IntegerData,
		ObjectId,
		ObjectType,
		ObjectName,
		ObjectPath,
		ObjectReference,
		Severity = 22,
		Success,
		Error,
		ConnectionId,
		DatabaseName = 28,
		NtUserName = 32,
		NtDomainName,
		ClientHostName = 35,
		ClientProcessId,
		ApplicationName,
		SessionId = 39,
		NtCanonicalUserName,
		Spid,
		TextData,
		ServerName,
		RequestParameters,
		RequestProperties
	}
}
