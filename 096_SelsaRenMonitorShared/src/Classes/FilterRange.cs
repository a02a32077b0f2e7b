namespace SelsaRen.Monitor.Shared.Classes
{
    /// <summary>
    /// Start of a date filter, in hours back from now; Unknown leaves the start date as given.
    /// </summary>
    [System.Serializable]
    public enum FilterRange
    {
        Unknown = 0
    }
}
