namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two processing groups: ByAttribute is 0 and ByTable is 1.
	/// </summary>
	public enum ProcessingGroupMetadata
	{
		ByAttribute,
		ByTable
	}
}
