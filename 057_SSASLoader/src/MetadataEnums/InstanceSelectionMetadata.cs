namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Five selection modes, from None at 0 to MandatoryFilter at 4.
	/// </summary>
	public enum InstanceSelectionMetadata
	{
		None,
		DropDown,
		List,
		FilteredList,
		MandatoryFilter
	}
}
