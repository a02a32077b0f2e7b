namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two isolation values: ReadCommitted is 0 and the default, Snapshot is 1.
	/// </summary>
	public enum DataSourceIsolationMetadata
	{
		ReadCommitted,
		Snapshot
	}
}
