// A format string's Format(args), as the screens call it on their status texts.
namespace SelsaRen.Search
{
    internal static class StringFormatExtensions
    {
        public static string Format(this string format, params object[] args)
        {
            return SelsaRen.Common.Formatting.Helpers.StringUtility.Format(format, args);
        }
    }
}
