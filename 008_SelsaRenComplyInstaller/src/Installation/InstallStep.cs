namespace SelsaRen.Comply.Installer.Installation
{
    /// <summary>
    /// Install steps
    /// </summary>
    public enum InstallStep
    {
        /// <summary>
        /// SQL login
        /// </summary>
        Login,

        /// <summary>
        /// Credentials
        /// </summary>
        Credentials,

        /// <summary>
        /// Web
        /// </summary>
        Web,

        /// <summary>
        /// List of servers
        /// </summary>
        ServerList,

        /// <summary>
        /// Pick temp folder
        /// </summary>
        PickTempFolder,

        /// <summary>
        /// web address for central server
        /// </summary>
        CaAddress,

        /// <summary>
        /// check whether installation account has sufficient privilages needed for upgrading
        /// </summary>
        UpgradePrerequisites
    }
}
