namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// A maintenance period runs once or recurs.
    /// </summary>
    [System.Serializable]
    public enum ScheduleType
    {
        Once = 0,
        OneTime = Once,
        MultipleTime = 1
    }
}
