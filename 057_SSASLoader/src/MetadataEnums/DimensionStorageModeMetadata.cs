namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three dimension storage modes: Molap 0, Rolap 1, InMemory 2.
	/// </summary>
	public enum DimensionStorageModeMetadata
	{
		Molap,
		Rolap,
		InMemory
	}
}
