/*
 * Receives a display action delegate, leaving it to the implementer to run it.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  public delegate void InvokeHandler(DisplayActionHandler delegateMethod);
}
