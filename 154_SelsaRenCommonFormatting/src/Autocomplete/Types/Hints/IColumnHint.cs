/*
 * A column hint with its table name, script origin flag and full-name resolution.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
  internal interface IColumnHint : IHint
  {
    bool FromScript { get; }
    ObjectName TableName { get; }

    ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase);
  }
}
