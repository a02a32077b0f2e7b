/*
 * Names the statement a WHERE clause belongs to: SELECT, UPDATE or DELETE.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
  internal enum WhereLocation
  {
    Select,
    Update,
    Delete
  }
}
