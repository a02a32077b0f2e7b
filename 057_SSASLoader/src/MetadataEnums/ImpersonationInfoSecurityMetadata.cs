namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Two options with PasswordRemoved at 0, the reverse of ConnectionStringSecurityMetadata, so
	/// casting a value between the two enums swaps its meaning.
	/// </summary>
	public enum ImpersonationInfoSecurityMetadata
	{
		PasswordRemoved,
		Unchanged
	}
}
