/*
 * Callback that receives a list of syntax errors to add.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  using System.Collections.Generic;

  public delegate void AddErrorEvent(IList<SyntaxError> error);
}
