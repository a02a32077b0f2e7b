/*
 * Removes every trailing period, e.g. "Failed.." becomes "Failed".
 */
namespace SelsaRen.Manage.UI.Classes.Extensions
{
    internal static class ErrorMessageExtensions
    {
        public static string RemoveLastDot(this string message)
        {
            return message.TrimEnd('.');
        }
    }
}
