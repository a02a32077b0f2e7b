namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four aggregation modes from 0 to 3; None is zero and DataAndCacheAggregatable is three.
	/// </summary>
	public enum DataAggregationModeMetadata
	{
		None,
		DataAggregatable,
		CacheAggregatable,
		DataAndCacheAggregatable
	}
}
