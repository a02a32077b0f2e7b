/*
 * Removes all trailing periods, not just one: "Failed.." becomes "Failed".
 */
namespace SelsaRen.Defrag.UI.Extensions
{
    static class ErrorMessageExtensions
    {
        public static string RemoveLastDot(this string message)
        {
            return message.TrimEnd('.');
        }
    }
}
