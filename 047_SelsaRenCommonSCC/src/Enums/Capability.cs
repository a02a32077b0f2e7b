namespace SelsaRen.Common.SCC.Enums
{
    /// <summary>
    /// Capabilities of the SCC server.
    /// </summary>
    public enum Capability
    {
        /// <summary>
        /// Plugin supports SccPopulateList.
        /// </summary>
        PopulateSubfoldersList,
        /// <summary>
        /// Plugin implements SccQueryDirectoryInfo.
        /// </summary>
        DirQueryInfo,
        /// <summary>
        /// Supports removing folders.
        /// </summary>
        RemoveFolders,
        /// <summary>
        /// SCC functions are re-entrant and can be called from remote proxy.
        /// </summary>
        Reentrant
    }
}
