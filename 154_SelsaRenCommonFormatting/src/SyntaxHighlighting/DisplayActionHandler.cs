/*
 * Parameterless action that InvokeHandler takes and runs for display work.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  public delegate void DisplayActionHandler();
}
