namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two notification techniques, Client at 0 and Server at 1.
	/// </summary>
	public enum NotificationTechniqueMetadata
	{
		Client,
		Server
	}
}
