namespace SelsaRen.Comply.Installer.Installation.Tools
{
    /// <summary>
    /// Enumeration of account right strings
    /// </summary>
    public enum PrivilegeType
    {
        /// <summary>
        /// Required for service accounts
        /// </summary>
        SeServiceLogonRight = 0,
        /// <summary>
        /// Act as part of the operating system
        /// </summary>
        SeTcbName = 1,
        /// <summary>
        /// Required to set time
        /// </summary>
        SeSystemtimePrivilege = 2,
        /// <summary>
        /// Required to debug programs
        /// </summary>
        SeDebugName = 3,
        /// <summary>
        /// Required for batch jobs
        /// </summary>
        SeBatchLogonRight = 4
    }
}
