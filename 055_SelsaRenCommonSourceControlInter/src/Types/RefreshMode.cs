namespace SelsaRen.Common.SourceControl.Interfaces.Types
{
    /// <summary>
    /// Picks how the item tree is reloaded from the server.
    /// </summary>
    public enum RefreshMode
    {
        /// <summary>
        /// Always refresh data from server.
        /// </summary>
        InvalidateRefreshMode,

        /// <summary>
        /// Refreshes data in selected directory only.
        /// </summary>
        PartitionedRefreshMode,

        /// <summary>
        /// Refreshes all the data in SourceControl database.
        /// </summary>
        FullRefreshMode,

        /// <summary>
        /// Performs no refresh and caches selected dir on open.
        /// CheckOut also leads to Invalidate.
        /// </summary>
        NonRefreshMode,

        /// <summary>
        /// Drops every cache after an operation, so it loads again (same as InvalidateRefreshMode).
        /// </summary>
        ClearAll = InvalidateRefreshMode,

        /// <summary>
        /// Updates the cached lock state in place; lock info of parents with unknown children is reset.
        /// </summary>
        ClearExcept,

        /// <summary>
        /// Updates the cached lock state in place and keeps the cached versions.
        /// </summary>
        ClearAtFolderAndComputeVersionExcept
    }
}
