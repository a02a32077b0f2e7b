namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Three server modes: Multidimensional 0, SharePoint 1, Tabular 2.
	/// </summary>
	public enum ServerModeMetadata
	{
		Multidimensional,
		SharePoint,
		Tabular
	}
}
