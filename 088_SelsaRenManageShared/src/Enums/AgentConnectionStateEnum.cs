namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// Agent connection states with default numbering, from Connecting 0 through Unknown 3.
    /// </summary>
    public enum AgentConnectionStateEnum
    {
        Connecting,
        Connected,
        Disconected,
        Unknown
    }
}
