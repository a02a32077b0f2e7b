/*
 * Nine action kinds, from Url at 0 to Report at 8.
 */
namespace SSASLoader.MetadataEnums
{
	public enum ActionTypeMetadata
	{
		Url,
		Html,
		Statement,
		DrillThrough,
		Dataset,
		Rowset,
		CommandLine,
		Proprietary,
		Report
	}
}
