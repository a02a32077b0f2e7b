namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two attribute types: Regular is 0 and Granularity is 1.
	/// </summary>
	public enum MeasureGroupAttributeTypeMetadata
	{
		Regular,
		Granularity
	}
}
