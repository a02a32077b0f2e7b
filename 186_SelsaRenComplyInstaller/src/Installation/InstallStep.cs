namespace SelsaRen.Comply.Installer.Installation
{
    /// <summary>
    /// Install steps that are executed when installing using ProductInstaller.
    /// </summary>    
    public enum InstallStep
    {
        /// <summary>
        /// The listed order of these install steps is the order ProductInstaller executes them.
        /// </summary>
        Login,
        Credentials,
        Web,
        ServerList,
        PickTempFolder,     // picking temp folder       
        CaAddress,          // ca server and ca name
        UpgradePrerequisites,
    }
}
