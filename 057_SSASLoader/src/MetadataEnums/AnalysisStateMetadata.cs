/*
 * Three analysis states; Processed holds 0, so default(T) yields it.
 */
namespace SSASLoader.MetadataEnums
{
	public enum AnalysisStateMetadata
	{
		Processed,
		PartiallyProcessed,
		Unprocessed
	}
}
