namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
	/// <summary>
	/// Authentication type of a database user, as the catalog numbers it.
	/// </summary>
	internal enum UserAuthenticationType
	{
		Default = 0,
		SQLServer = 1,
	}
}
