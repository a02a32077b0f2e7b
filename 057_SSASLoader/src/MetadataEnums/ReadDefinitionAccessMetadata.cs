namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three levels, None 0, Basic 1 and Allowed 2, whereas Allowed is 1 in ReadAccessMetadata.
	/// </summary>
	public enum ReadDefinitionAccessMetadata
	{
		None,
		Basic,
		Allowed
	}
}
