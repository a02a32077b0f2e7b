/*
 * Names the statement a FROM clause belongs to: SELECT, UPDATE or DELETE.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
  internal enum FromLocation
  {
    Select,
    Update,
    Delete
  }
}
