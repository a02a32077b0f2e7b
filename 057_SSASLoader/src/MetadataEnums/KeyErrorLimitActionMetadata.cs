namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two actions for when the key error limit is reached; StopProcessing is zero.
	/// </summary>
	public enum KeyErrorLimitActionMetadata
	{
		StopProcessing,
		StopLogging
	}
}
