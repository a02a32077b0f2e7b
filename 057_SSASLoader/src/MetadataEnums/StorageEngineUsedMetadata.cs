namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four storage engine values, from Traditional at 0 to TabularMetadata at 3.
	/// </summary>
	public enum StorageEngineUsedMetadata
	{
		Traditional,
		InMemory,
		Mixed,
		TabularMetadata
	}
}
