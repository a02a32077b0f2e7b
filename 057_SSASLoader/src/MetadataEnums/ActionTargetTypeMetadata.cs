/*
 * Nine action target kinds numbered 0 to 8, with Cube as 0.
 */
namespace SSASLoader.MetadataEnums
{
	public enum ActionTargetTypeMetadata
	{
		Cube,
		Cells,
		Set,
		Hierarchy,
		Level,
		DimensionMembers,
		HierarchyMembers,
		LevelMembers,
		AttributeMembers
	}
}
