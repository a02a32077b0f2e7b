/*
 * Trims every trailing period from a message, so "Failed.." becomes "Failed".
 */
namespace SelsaRen.Discover.UI.Extensions
{
    internal static class ErrorMessageExtensions
    {
        public static string RemoveLastDot(this string message)
        {
            return message.TrimEnd(new char[] { '.' });
        }
    }
}
