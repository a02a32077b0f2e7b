namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// How the monitor signs in to a monitored server.
    /// </summary>
    [System.Serializable]
    public enum ServerAuthenticationType
    {
        NtAuth = 0,
        SqlAuth = 1,
        AzureADWithPassword = 2,
        AzureADIntegrated = 3
    }
}
