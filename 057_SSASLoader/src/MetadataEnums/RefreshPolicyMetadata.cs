namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two refresh policies, ByQuery at 0 and ByInterval at 1.
	/// </summary>
	public enum RefreshPolicyMetadata
	{
		ByQuery,
		ByInterval
	}
}
