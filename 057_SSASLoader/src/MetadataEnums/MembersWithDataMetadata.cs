namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two options: NonLeafDataHidden is 0 and NonLeafDataVisible is 1.
	/// </summary>
	public enum MembersWithDataMetadata
	{
		NonLeafDataHidden,
		NonLeafDataVisible
	}
}
