/*
 * Lists eighteen refactoring operations with explicit, contiguous values from zero through
 * seventeen.
 */
namespace SelsaRen.Refactor
{
    public enum RefactoringType
    {
        QualifyName = 0,
        ExpandWildcards = 1,
        /// <summary>
        /// These encapsulate members use different numbers from the matching EncapsulateType
        /// members, so casting one enum to the other gives the wrong kind.
        /// </summary>
        EncapsulateAsSp = 2,
        EncapsulateAsScalarInlineFunction = 3,
        EncapsulateAsTableInlineFunction = 4,
        EncapsulateAsView = 5,
        CopyOneToManyLinks = 6,
        SmartObjectRename = 7,
        SmartColumnRename = 8,
        SmartParameterRename = 9,
        SyntaxCheck = 10,
        AddSurrogateKey = 11,
        FindUnusedVariablesAndParameters = 12,
        ChangeParameters = 13,
        RemoveParameter = 14,
        SplitTable = 15,
        FormatObjects = 16,
        BatchFormatting = 17,
    }
}
