namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two partition types: Data is 0 and Writeback is 1.
	/// </summary>
	public enum PartitionTypeMetadata
	{
		Data,
		Writeback
	}
}
