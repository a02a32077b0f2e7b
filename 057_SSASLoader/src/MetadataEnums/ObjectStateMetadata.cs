namespace SSASLoader.MetadataEnums
{
	public enum ObjectStateMetadata
	{
		Ready = 1,
		NoData = 3,
		CalculationNeeded = 4,
		SemanticError = 5,
		EvaluationError = 6,
		DependencyError = 7,
		Incomplete = 8,
		SyntaxError = 9,
		ForceCalculationNeeded = 10
	}
}
