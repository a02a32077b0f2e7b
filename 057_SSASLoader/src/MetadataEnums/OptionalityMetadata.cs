namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two optionality values, with Mandatory as the zero default.
	/// </summary>
	public enum OptionalityMetadata
	{
		Mandatory,
		Optional
	}
}
