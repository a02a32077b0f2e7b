namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// How the monitor signs in to a monitored server.
    /// </summary>
    [System.Serializable]
    public enum ServerAuthenticationType
    {
        NtAuth = 0,
        NT = NtAuth,
        Windows = NtAuth,
        WindowsAuthentication = NtAuth,
        SqlAuth = 1,
        SQL = SqlAuth,
        SqlServerAuthentication = SqlAuth,
        AzureADWithPassword = 2,
        AzureActiveDirectory = AzureADWithPassword,
        AzureADIntegrated = 3,
        AzureActiveDirectoryIntegrated = AzureADIntegrated
    }
}
