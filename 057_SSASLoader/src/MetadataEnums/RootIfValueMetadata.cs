namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four root rules, from ParentIsBlankSelfOrMissing at 0 to ParentIsMissing at 3.
	/// </summary>
	public enum RootIfValueMetadata
	{
		ParentIsBlankSelfOrMissing,
		ParentIsBlank,
		ParentIsSelf,
		ParentIsMissing
	}
}
