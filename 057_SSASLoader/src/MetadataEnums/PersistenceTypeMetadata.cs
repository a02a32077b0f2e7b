namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three persistence levels, from NotPersisted at 0 to All at 2.
	/// </summary>
	public enum PersistenceTypeMetadata
	{
		NotPersisted,
		Metadata,
		All
	}
}
