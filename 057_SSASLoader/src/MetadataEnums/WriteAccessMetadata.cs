namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two write access values: None is 0 and Allowed is 1.
	/// </summary>
	public enum WriteAccessMetadata
	{
		None,
		Allowed
	}
}
