namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two recommendations: None is 0 and Stale is 1.
	/// </summary>
	public enum ProcessingRecommendationMetadata
	{
		None,
		Stale
	}
}
