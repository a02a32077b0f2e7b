namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three choices for invalid XML characters: Preserve 0, Remove 1, Replace 2.
	/// </summary>
	public enum InvalidXmlCharactersMetadata
	{
		Preserve,
		Remove,
		Replace
	}
}
