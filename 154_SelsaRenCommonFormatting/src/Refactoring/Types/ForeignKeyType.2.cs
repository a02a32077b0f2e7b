/*
 * Two values that classify a foreign key by primary or secondary table.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    internal enum ForeignKeyType
    {
        OnPrimaryTable,
        OnSecondaryTable
    }
}
