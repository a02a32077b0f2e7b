namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// State shown for a monitored component.
    /// </summary>
    public enum ComponentState
    {
        Normal = 0
    }
}
