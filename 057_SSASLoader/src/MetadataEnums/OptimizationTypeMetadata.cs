namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two optimization states: FullyOptimized is 0 and NotOptimized is 1.
	/// </summary>
	public enum OptimizationTypeMetadata
	{
		FullyOptimized,
		NotOptimized
	}
}
