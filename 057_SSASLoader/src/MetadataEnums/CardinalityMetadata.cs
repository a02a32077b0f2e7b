namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two cardinality values, Many at 0 and One at 1, so Many is the default.
	/// </summary>
	public enum CardinalityMetadata
	{
		Many,
		One
	}
}
