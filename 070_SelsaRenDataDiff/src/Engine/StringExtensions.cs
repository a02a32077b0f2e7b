namespace SelsaRen.DataDiff
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Whitespace-only strings count as having no length.
        /// </summary>
        internal static bool HasLength(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
