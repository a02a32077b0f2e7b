namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two read access values: None is 0 and Allowed is 1.
	/// </summary>
	public enum ReadAccessMetadata
	{
		None,
		Allowed
	}
}
