// A format string's Format(args), as the menus call it on their command names.
namespace SelsaRen.Refactor.Msvs
{
    internal static class StringFormatExtensions
    {
        public static string Format(this string format, params object[] args)
        {
            return SelsaRen.Common.Formatting.Helpers.StringUtility.Format(format, args);
        }
    }
}
