namespace SelsaRen.Comply.Installer.Installation.Enums
{
    /// <summary>
    /// Sequential values from zero, so these are single choices and cannot be combined like
    /// InstallType flags.
    /// </summary>
    public enum ProductComponents
    {
        /// <summary>
        /// Installs the central comply control panel
        /// </summary>
        Central = 0,

        /// <summary>
        /// Installs the auditing service
        /// </summary>
        Auditing = 1,

        /// <summary>
        /// Installs the web site that publishes XML data in web reports format
        /// </summary>
        WebConsole = 2
    }
}
