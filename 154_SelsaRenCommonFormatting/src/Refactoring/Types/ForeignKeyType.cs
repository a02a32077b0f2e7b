/*
 * Says whether a foreign key is on the primary or the secondary table.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Types
{
  internal enum ForeignKeyType
  {
    OnPrimaryTable,
    OnSecondaryTable
  }
}
