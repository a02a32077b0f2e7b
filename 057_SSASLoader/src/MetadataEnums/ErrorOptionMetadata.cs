namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three error options: IgnoreError is 0, ReportAndContinue is 1, ReportAndStop is 2.
	/// </summary>
	public enum ErrorOptionMetadata
	{
		IgnoreError,
		ReportAndContinue,
		ReportAndStop
	}
}
