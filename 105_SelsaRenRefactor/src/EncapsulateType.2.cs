/*
 * Lists the four kinds of SQL object that selected code can be wrapped into.
 */
namespace SelsaRen.Refactor
{
    internal enum EncapsulateType
    {
        TableValuedFunction,
        ScalarFunction,
        StoredProcedure,
        View
    }
}
