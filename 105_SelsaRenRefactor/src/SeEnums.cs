/*
 * Two public enums: one names each refactoring operation that can be requested, and the other
 * reports whether a selected object meets that refactoring's preconditions or which requirement it
 * fails.
 */
namespace SelsaRen.Refactor
{
    public enum RefactoringType
    {
        QualifyName,
        ExpandWildcards,
        EncapsulateAsSp,
        EncapsulateAsScalarInlineFunction,
        EncapsulateAsTableInlineFunction,
        EncapsulateAsView,
        CopyOneToManyLinks,
        SmartObjectRename,
        SmartColumnRename,
        SmartParameterRename,
        SyntaxCheck,
        AddSurrogateKey,
        FindUnusedVariablesAndParameters,
        ChangeParameters,
        RemoveParameter,
        SplitTable,
        FormatObjects
    };

    public enum RequirementsStatus
    {
        /// <summary>
        /// Unknown is pinned to -1, so Fulfilled takes 0 and every failure reason after it gets a
        /// positive value.
        /// </summary>
        Unknown = -1,
        Fulfilled,
        NoPrimaryKey,
        NoNaturalColumns,
        NoPrimaryKeyAndNoNaturalColumns,
        SelectedItemIsSystemObject,
        NoForeignKey,
        OnlySelfReferencingKeysPresent,
        ObjectNotFound,
        NoPrimaryKeyAndNoForeignKey,
        DefaultNameIsWrongAsColumnWithThatNameAlreadyExists,
        IsFileTable,
        NonSupportedObjectType,
        Is2000Object
    };
}
