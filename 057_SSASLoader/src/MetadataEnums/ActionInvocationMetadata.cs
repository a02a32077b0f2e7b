/*
 * Three invocation kinds valued 0 to 2; Interactive is the default.
 */
namespace SSASLoader.MetadataEnums
{
	public enum ActionInvocationMetadata
	{
		Interactive,
		OnOpen,
		Batch
	}
}
