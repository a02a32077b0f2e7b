namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four query modes from 0 to 3, with InMemory as the zero default.
	/// </summary>
	public enum DirectQueryModeMetadata
	{
		InMemory,
		InMemoryWithDirectQuery,
		DirectQueryWithInMemory,
		DirectQuery
	}
}
