namespace SelsaRen.Common.SC.Enums
{
    /// <summary>
    /// How a linked database keeps its source-control state: in a framework shared on the server,
    /// in its own (dedicated) database, or offline (no framework on the server).
    /// </summary>
    public enum DatabaseModel
    {
        Shared = 0,
        Dedicated = 1,
        Offline = 2
    }
}
