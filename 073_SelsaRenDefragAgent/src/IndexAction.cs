namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Manual index operation named in the agent's log entries; 2 stands for deleting duplicates.
    /// </summary>
    public enum IndexAction
    {
        Rebuild,
        Reorganize,
        DeleteDuplicate
    }
}
