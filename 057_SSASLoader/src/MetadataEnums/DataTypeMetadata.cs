namespace SSASLoader.MetadataEnums
{
	public enum DataTypeMetadata
	{
		Automatic = 1,
		String = 2,
		Int64 = 6,
		Double = 8,
		DateTime = 9,
		Decimal = 10,
		Boolean = 11,
		Binary = 17,
		Unknown = 19,
		Variant = 20
	}
}
