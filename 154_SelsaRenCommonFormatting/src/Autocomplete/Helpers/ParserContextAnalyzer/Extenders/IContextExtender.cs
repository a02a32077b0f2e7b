/*
 * Declares an extender that turns scripts plus a parser context into context group definitions,
 * and gives a source script for SQL.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
  internal interface IContextExtender
  {
    IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext parserContext);

    string GetSourceScript(string sql);
  }
}
