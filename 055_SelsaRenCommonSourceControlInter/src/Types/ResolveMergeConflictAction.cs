namespace SelsaRen.Common.SourceControl.Interfaces.Types
{
    /// <summary>
    /// Merge conflict allows user to choose which event should be taken in handling a conflict
    /// </summary>
    /// <remarks>
    /// TFS
    /// * AcceptTheirs
    /// * AcceptYours
    /// * Merge
    /// * OnlineResolveLater
    /// * OfflineResolveLater
    /// 
    /// SVN
    /// choose the item:
    /// * theirs full
    /// * mine full
    /// launch external merge tool
    /// 
    /// VSS
    /// * merge conflicts
    ///   * keep the latest copy
    ///   * keep my checked out version
    ///   * launch external merge tool
    /// </remarks>
    public enum ResolveMergeConflictAction
    {
        /// <summary>
        /// Keeps the branch being merged into, like accepting yours or mine in the providers listed
        /// above.
        /// </summary>
        KeepTarget,
        TakeSource,
        /// <summary>
        /// Neither side as is: the provider's merge tool or a later resolve, per the list above.
        /// </summary>
        Alternative
    }
}
