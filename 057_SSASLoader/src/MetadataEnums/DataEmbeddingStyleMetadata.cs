namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two embedding styles; NotEmbedded is 0 and Embedded is 1.
	/// </summary>
	public enum DataEmbeddingStyleMetadata
	{
		NotEmbedded,
		Embedded
	}
}
