/*
 * Names thirteen change states, numbered implicitly from 0 (AddedInDatabase) to 12 (Equal) in
 * declaration order.
 */
namespace SelsaRen.Common.SourceControl.Enums
{
    public enum ChangeType
    {
        AddedInDatabase,
        AddedOnRepository,
        DifferentFile,
        RemovedFromDatabase,
        ChangedInDatabase,
        RemovedFromRepository,
        ChangedOnRepository,
        Conflict,
        ConflictResolved,
        OutOfSyncDependency,
        StaticScriptConflict,
        UpdatableSourceControlConflict,
        Equal
    }
}
