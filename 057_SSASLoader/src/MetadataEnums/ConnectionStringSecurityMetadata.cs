namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two connection string security options; Unchanged is the zero value.
	/// </summary>
	public enum ConnectionStringSecurityMetadata
	{
		Unchanged,
		PasswordRemoved
	}
}
