namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two naming styles; IncludeDimensionName is zero and so the default.
	/// </summary>
	public enum HierarchyUniqueNameStyleMetadata
	{
		IncludeDimensionName,
		ExcludeDimensionName
	}
}
