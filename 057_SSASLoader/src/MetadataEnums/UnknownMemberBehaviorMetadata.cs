namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four behaviors, from Visible at 0 to AutomaticNull at 3.
	/// </summary>
	public enum UnknownMemberBehaviorMetadata
	{
		Visible,
		Hidden,
		None,
		AutomaticNull
	}
}
