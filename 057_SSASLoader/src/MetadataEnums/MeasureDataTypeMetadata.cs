namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Explicit codes: SmallInt 2 through Date 7, Boolean 11, TinyInt 16 through UnsignedBigInt 21,
	/// WChar 130 and Inherited 131; zero names no member.
	/// </summary>
	public enum MeasureDataTypeMetadata
	{
		SmallInt = 2,
		Integer,
		Single,
		Double,
		Currency,
		Date,
		Boolean = 11,
		TinyInt = 16,
		UnsignedTinyInt,
		UnsignedSmallInt,
		UnsignedInt,
		BigInt,
		UnsignedBigInt,
		WChar = 130,
		Inherited
	}
}
