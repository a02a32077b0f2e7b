namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two override behaviors: None is 0 and Strong is 1.
	/// </summary>
	public enum OverrideBehaviorMetadata
	{
		None,
		Strong
	}
}
