namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Nine binding kinds, from All at 0 to CustomRollupProperties at 8.
	/// </summary>
	public enum AttributeBindingTypeMetadata
	{
		All,
		Key,
		Name,
		Value,
		Translation,
		UnaryOperator,
		SkippedLevels,
		CustomRollup,
		CustomRollupProperties
	}
}
