namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two relationship types; Rigid is 0 and so the default.
	/// </summary>
	public enum RelationshipTypeMetadata
	{
		Rigid,
		Flexible
	}
}
