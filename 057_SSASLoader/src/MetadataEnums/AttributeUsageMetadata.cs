namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three attribute usages; Regular is 0 and thus the default value.
	/// </summary>
	public enum AttributeUsageMetadata
	{
		Regular,
		Key,
		Parent
	}
}
