/*
 * Parts of a qualified object name, ordered from server down to column.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
  internal enum ObjectNamePart
  {
    Server,
    Database,
    Schema,
    Name,
    Column
  }
}
