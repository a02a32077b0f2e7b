/*
 * Marks a context definition that carries a settable table object name.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
  internal interface ITableNameContextDefinition
  {
    ObjectName TableName { get; set; }
  }
}
