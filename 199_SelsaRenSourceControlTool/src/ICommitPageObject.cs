/*
 * Declares the contract for a row on the commit page, together with the enums that classify its
 * change and the action chosen for it. Most members are settable, so the page mutates rows in
 * place as the user resolves them. ObjectType and Name are read-only.
 */
using System;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool.Properties;

#pragma warning disable 1591

namespace SelsaRen.SourceControlTool
{
    public interface ICommitPageObject : IMappedObject
    {
        string ObjectPath { get; set; }

        string EditedBy { get; set; }

        ChangeType ChangeType { get; set; }

        bool HasInsertScript { get; set; }

        Guid MigrationScriptGuid { get; set; }

        /// <summary>
        /// True if object is checked for migration from other workspaces
        /// </summary>
        bool CheckedForProcessing { get; set; }
        
        string DatabaseColumn { get; set; }

        string SourceControlColumn { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no action at all; readers must check HasValue before using
        /// it.
        /// </summary>
        ActionType? ActionType { get; set; }

        string ResolveScript { get; set; }

        string ResolutionType { get; set; }

        string Schema { get; set; }

        /// <summary>
        /// Schema can be set while type and name cannot, so a row cannot be retargeted to a
        /// different object.
        /// </summary>
        SqlObjClass ObjectType { get; }

        string Name { get; }
    }

    #region Enum ChangeType

    /// <summary>
    /// No member has an explicit value, so the values run from 0 in declaration order. Inserting or
    /// reordering members shifts the numbers of every later member.
    /// </summary>
    public enum ChangeType
    {
        OnlyInDatabase,
        OnlyInSourceControl,
        DifferentFile,
        RemovedFromDatabase,
        ChangedInDatabase,
        RemovedFromSourceControl,
        ChangedInSourceControl,
        Conflict,
        ConflictResolved,
        Deleted,
        New,
        Identical,
        Moved,
        NameConflict,
        ResolvedNameConflict,
        ResolvedContentConflict,
        ContentConflict,
        Missing,
        OutOfSync,
        UniqueConflict,
        SchemaConflict,
        CommitedAndOtherChanges,
        Pending,
        ScriptedObject,
        DifferentAdministrator,
        Restored,
        Rename,
        BrokenReferences,
        Unknown,
        Update,
        Create,
        Recreate,
        Remove,
        Delete,
        Modified,
        Renamed,
        LabelShapshot,
        ApplyLabel,
        Newer,
        Older,
        OlderDeleted,
        OlderInBranch,
        DataDifferent,
        None,
        InRepositoryButNotInDatabase,
        InRepositoryButNotInDatabaseReversed,
        InDatabaseButNotInRepository,
        InDatabaseButNotInRepositoryReversed,
        ObjectExistInBoth,
        ObjectExistInBothReversed,
        ObjectChanged,
        ConflictObjectChanged
    }

    #endregion

    #region Enum ActionType

    public enum ActionType
    {
        CommitToSourceControl,
        CommitToDatabase,
        CommitBoth,
        PendingResolution,
        Edit,
        UpToDate,
        Conflict,
        Burnin,
        Sync,
        AllClear,
        OneClear,
        /// <summary>
        /// Enum names are case-sensitive, so parsing by name must match these lower-case spellings
        /// exactly.
        /// </summary>
        create,
        delete
    }

    #endregion
}
