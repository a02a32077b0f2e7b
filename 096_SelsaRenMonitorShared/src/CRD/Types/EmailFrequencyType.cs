namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// When an alert action sends its e-mail.
    /// </summary>
    [System.Serializable]
    public enum EmailFrequencyType
    {
        Ignore = 0,
        DelayedEmail = 1,
        NumberOfMinutes = 2
    }
}
