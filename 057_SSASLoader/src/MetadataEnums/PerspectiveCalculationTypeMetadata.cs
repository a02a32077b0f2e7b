namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two kinds, Member 0 and Set 1; CalculationTypeMetadata has the same two plus Cells.
	/// </summary>
	public enum PerspectiveCalculationTypeMetadata
	{
		Member,
		Set
	}
}
