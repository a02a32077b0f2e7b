/*
 * Syntax error callback that also receives a tab key object.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  using System.Collections.Generic;

  public delegate void AddErrorHandler(object tabKey, IList<SyntaxError> error);
}
