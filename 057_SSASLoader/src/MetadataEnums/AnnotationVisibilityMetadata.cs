/*
 * Two visibility values: SchemaRowset at 0 and None at 1.
 */
namespace SSASLoader.MetadataEnums
{
	public enum AnnotationVisibilityMetadata
	{
		SchemaRowset,
		None
	}
}
