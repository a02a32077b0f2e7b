/*
 * Void callback whose only argument is a parameterless DisplayActionHandler.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public delegate void InvokeHandler(DisplayActionHandler delegateMethod);
}
