namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three usage options, with InMemoryWithDirectQuery at 0 here but at 1 in
	/// DirectQueryModeMetadata.
	/// </summary>
	public enum DirectQueryUsageMetadata
	{
		InMemoryWithDirectQuery,
		InMemoryOnly,
		DirectQueryOnly
	}
}
