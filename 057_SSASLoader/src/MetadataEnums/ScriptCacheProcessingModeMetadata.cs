namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two script cache modes: Regular is 0 and Lazy is 1.
	/// </summary>
	public enum ScriptCacheProcessingModeMetadata
	{
		Regular,
		Lazy
	}
}
