namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two property categories: Basic is 0 and Advanced is 1.
	/// </summary>
	public enum ServerPropertyCategoryMetadata
	{
		Basic,
		Advanced
	}
}
