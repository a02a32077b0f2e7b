namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Seven measure group types numbered 0 to 6, with Regular first.
	/// </summary>
	public enum MeasureGroupTypeMetadata
	{
		Regular,
		ExchangeRate,
		Sales,
		Budget,
		FinancialReporting,
		Marketing,
		Inventory
	}
}
