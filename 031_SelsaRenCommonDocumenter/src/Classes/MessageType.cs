/*
 * Lists three message kinds; Information, declared first, is the zero default.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public enum MessageType
    {
        Information,
        Warning,
        Message
    }
}
