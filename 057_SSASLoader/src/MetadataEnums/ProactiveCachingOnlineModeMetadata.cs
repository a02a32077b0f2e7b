namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two online modes: Immediate is 0 and OnCacheComplete is 1.
	/// </summary>
	public enum ProactiveCachingOnlineModeMetadata
	{
		Immediate,
		OnCacheComplete
	}
}
