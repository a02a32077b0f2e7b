namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three missing-member modes: Default is 0, Error 1, Ignore 2.
	/// </summary>
	public enum MdxMissingMemberModeMetadata
	{
		Default,
		Error,
		Ignore
	}
}
