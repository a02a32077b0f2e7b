namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// Represents types of actions that should be performed on project history
    /// </summary>
    public enum HistoryActions
    {
        Add,
        Delete,
        Modify
    }

    /// <summary>
    /// Conflict is the default value, so an unresolved pair stays a conflict until a choice is
    /// made.
    /// </summary>
    public enum DedicatedModelConflictActionType
    {
        Conflict,
        KeepTarget,
        TakeSource,
        Merged
    }

    public enum MappedAction
    {
        /// <summary>
        /// Values are set explicitly, so stored or serialized numbers stay stable; reordering
        /// members would not change them.
        /// </summary>
        CheckIn = 0,
        CheckOut = 1,
        UndoCheckOut = 2,
        GetLatest = 3,
        Refresh = 4,
        Remove = 5,
        SourceControl = 6
    }
}
