namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three modes: ReadWrite is 0, ReadOnly is 1, ReadOnlyExclusive is 2.
	/// </summary>
	public enum ReadWriteModeMetadata
	{
		ReadWrite,
		ReadOnly,
		ReadOnlyExclusive
	}
}
