namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three calculation kinds valued 0 to 2, with Member as zero.
	/// </summary>
	public enum CalculationTypeMetadata
	{
		Member,
		Set,
		Cells
	}
}
