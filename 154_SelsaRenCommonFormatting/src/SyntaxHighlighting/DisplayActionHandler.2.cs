/*
 * A parameterless void callback, which is the argument InvokeHandler takes.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public delegate void DisplayActionHandler();
}
