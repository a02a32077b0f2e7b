namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four ordering choices: Key 0, Name 1, AttributeKey 2, AttributeName 3.
	/// </summary>
	public enum OrderByMetadata
	{
		Key,
		Name,
		AttributeKey,
		AttributeName
	}
}
