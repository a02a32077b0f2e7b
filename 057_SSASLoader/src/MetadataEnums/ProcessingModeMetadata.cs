namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two processing modes: Regular is 0 and LazyAggregations is 1.
	/// </summary>
	public enum ProcessingModeMetadata
	{
		Regular,
		LazyAggregations
	}
}
