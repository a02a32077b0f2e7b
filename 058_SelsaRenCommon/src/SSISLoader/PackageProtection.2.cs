namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Unknown is the default when the file gives no protection information.
    /// </summary>
    public enum PackageProtection
    {
        Unknown,

        /// <summary>
        /// Do not save sensitive data.
        /// </summary>
        DontSaveSensitive,

        /// <summary>
        /// Encrypt all data with password.
        /// </summary>
        EncryptAllWithPassword,

        /// <summary>
        /// Encrypt all data with user key.
        /// </summary>
        EncryptAllWithUserKey,

        /// <summary>
        /// Encrypt sensitive data with password.
        /// </summary>
        EncryptSensitiveWithPassword,

        /// <summary>
        /// Encrypt sensitive data with user key.
        /// </summary>
        EncryptSensitiveWithUserKey,

        /// <summary>
        /// Use server storage for sensitive data encrytion.
        /// </summary>
        ServerStorage
    }
}
