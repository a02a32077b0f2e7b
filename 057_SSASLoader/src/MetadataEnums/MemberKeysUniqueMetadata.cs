namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two uniqueness values; NotUnique is 0 and therefore the default.
	/// </summary>
	public enum MemberKeysUniqueMetadata
	{
		NotUnique,
		Unique
	}
}
