namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two unique name styles: Native is 0 and NamePath is 1.
	/// </summary>
	public enum MemberUniqueNameStyleMetadata
	{
		Native,
		NamePath
	}
}
