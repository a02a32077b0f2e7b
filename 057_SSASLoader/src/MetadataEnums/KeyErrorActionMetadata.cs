namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two key error actions; ConvertToUnknown is 0 and the default.
	/// </summary>
	public enum KeyErrorActionMetadata
	{
		ConvertToUnknown,
		DiscardRecord
	}
}
