namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Six impersonation modes numbered 1 to 6, so default(T), which is 0, names no member.
	/// </summary>
	public enum ImpersonationModeMetadata
	{
		Default = 1,
		ImpersonateAccount,
		ImpersonateAnonymous,
		ImpersonateCurrentUser,
		ImpersonateServiceAccount,
		ImpersonateUnattendedAccount
	}
}
