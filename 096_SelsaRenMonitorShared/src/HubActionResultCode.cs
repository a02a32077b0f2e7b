namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Result of an action on a hub; OK is 0 and therefore the default.
    /// </summary>
    [System.Serializable]
    public enum HubActionResultCode
    {
        OK,
        Error,
        UnknownError,
        Warning,
        Info
    }
}
