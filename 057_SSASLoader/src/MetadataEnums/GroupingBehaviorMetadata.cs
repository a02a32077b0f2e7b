namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two grouping behaviors, EncourageGrouping at 0 and DiscourageGrouping at 1.
	/// </summary>
	public enum GroupingBehaviorMetadata
	{
		EncourageGrouping,
		DiscourageGrouping
	}
}
