namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Five null handling choices, from Preserve at 0 to Automatic at 4.
	/// </summary>
	public enum NullProcessingMetadata
	{
		Preserve,
		Error,
		UnknownMember,
		ZeroOrBlank,
		Automatic
	}
}
