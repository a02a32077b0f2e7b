namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Fifteen dimension types numbered 0 to 14 in order; Regular is 0 and Promotion is 14.
	/// </summary>
	public enum DimensionTypeMetadata
	{
		Regular,
		Time,
		Geography,
		Organization,
		BillOfMaterials,
		Accounts,
		Customers,
		Products,
		Scenario,
		Quantitative,
		Utility,
		Currency,
		Rates,
		Channel,
		Promotion
	}
}
