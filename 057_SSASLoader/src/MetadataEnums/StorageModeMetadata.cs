namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Four storage modes with InMemory at 3, while DimensionStorageModeMetadata puts it at 2.
	/// </summary>
	public enum StorageModeMetadata
	{
		Molap,
		Rolap,
		Holap,
		InMemory
	}
}
