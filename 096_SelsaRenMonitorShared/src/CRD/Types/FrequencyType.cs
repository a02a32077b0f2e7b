namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// How often a maintenance period or a scheduled report recurs.
    /// </summary>
    [System.Serializable]
    public enum FrequencyType
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3
    }
}
