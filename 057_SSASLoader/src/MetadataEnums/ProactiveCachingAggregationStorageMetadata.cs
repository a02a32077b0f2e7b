namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two aggregation storage choices; Regular is the zero default.
	/// </summary>
	public enum ProactiveCachingAggregationStorageMetadata
	{
		Regular,
		MolapOnly
	}
}
