namespace SelsaRen.Common.SsisLoader
{

	#region Enumerators

	/// <summary>
	/// Enumeration  of SSIS package protection level 
	/// Microsoft.SqlServer.IntegrationServices.Server.SqlProtectionLevel
	/// </summary>
	public enum PackageProtection
	{
        /// <summary>
        /// Represents an unknown encryption setting. No encryption type is defined for the Package
        /// </summary>
        Unknown,

	    /// <summary>
		/// DontSaveSensitive protection level.
		/// </summary>
		DontSaveSensitive,

		/// <summary>
		/// EncryptAllWithPassword protection level.
		/// </summary>
		EncryptAllWithPassword,

		/// <summary>
		/// EncryptAllWithUserKey protection level.
		/// </summary>
		EncryptAllWithUserKey,

		/// <summary>
		/// EncryptSensitiveWithPassword protection level.
		/// </summary>	
		EncryptSensitiveWithPassword,

		/// <summary>
		/// EncryptSensitiveWithUserKey protection level.
		/// </summary>
		EncryptSensitiveWithUserKey,

		/// <summary>
		/// ServerStorage protection level.
		/// </summary>
		ServerStorage,

		/// <summary>
		/// Full protection (the documenter's saved package entries).
		/// </summary>
		Full,

		/// <summary>
		/// No protection (the documenter's saved package entries).
		/// </summary>
		PlainText
	}

	#endregion
}
