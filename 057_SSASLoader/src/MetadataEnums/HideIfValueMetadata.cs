namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Five hiding rules, from Never at 0 to ParentName at 4.
	/// </summary>
	public enum HideIfValueMetadata
	{
		Never,
		OnlyChildWithNoName,
		OnlyChildWithParentName,
		NoName,
		ParentName
	}
}
