namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    ///     Provides agent service and dll file versions.
    /// </summary>
    public interface IVersionProvider
    {
        /// <summary>
        /// Compares the given version number against this agent's own version.
        /// </summary>
        bool CompareAgentVersion(int version);
        int SendAgentVersion();
    }
}
