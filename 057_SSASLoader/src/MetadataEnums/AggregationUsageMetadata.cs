/*
 * Four usage values, 0 to 3; Default is 3, while Full holds the zero value.
 */
namespace SSASLoader.MetadataEnums
{
	public enum AggregationUsageMetadata
	{
		Full,
		None,
		Unrestricted,
		Default
	}
}
