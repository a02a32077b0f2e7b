namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Six discretization methods, from None at 0 to UserDefined at 5.
	/// </summary>
	public enum DiscretizationMethodMetadata
	{
		None,
		Automatic,
		EqualAreas,
		Clusters,
		Thresholds,
		UserDefined
	}
}
