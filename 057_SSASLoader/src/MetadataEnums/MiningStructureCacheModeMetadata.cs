namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two cache modes; KeepTrainingCases is the zero default.
	/// </summary>
	public enum MiningStructureCacheModeMetadata
	{
		KeepTrainingCases,
		ClearAfterProcessing
	}
}
