/*
 * Outcome of a requirements check: Unknown is minus one, Fulfilled zero, and each positive value
 * names a reason the check fails.
 */
namespace SelsaRen.Refactor
{
    public enum RequirementsStatus
    {
        Unknown = -1,
        Fulfilled = 0,
        NoPrimaryKey = 1,
        NoNaturalColumns = 2,
        NoPrimaryKeyAndNoNaturalColumns = 3,
        SelectedItemIsSystemObject = 4,
        NoForeignKey = 5,
        OnlySelfReferencingKeysPresent = 6,
        ObjectNotFound = 7,
        NoPrimaryKeyAndNoForeignKey = 8,
        DefaultNameIsWrongAsColumnWithThatNameAlreadyExists = 9,
        IsFileTable = 10,
        NonSupportedObjectType = 11,
        Is2000Object = 12
    }
}
