namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Five states with Unprocessed at 0, while AnalysisStateMetadata puts Processed at 0.
	/// </summary>
	public enum ProcessingStateMetadata
	{
		Unprocessed,
		Processed,
		InvalidExpression,
		CalculationError,
		DependencyError
	}
}
