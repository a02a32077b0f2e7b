namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two source data access values: None is 0 and Allowed is 1.
	/// </summary>
	public enum ReadSourceDataAccessMetadata
	{
		None,
		Allowed
	}
}
