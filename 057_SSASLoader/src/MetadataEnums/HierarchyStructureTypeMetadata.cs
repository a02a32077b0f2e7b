namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three structure types: Unknown 0, Natural 1, Unnatural 2.
	/// </summary>
	public enum HierarchyStructureTypeMetadata
	{
		Unknown,
		Natural,
		Unnatural
	}
}
