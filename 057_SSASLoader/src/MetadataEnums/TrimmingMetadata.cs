namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four trimming options; Left is 0 and the default, and None is 3.
	/// </summary>
	public enum TrimmingMetadata
	{
		Left,
		Right,
		LeftRight,
		None
	}
}
