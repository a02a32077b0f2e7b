using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Keyword hint offered in every context: it ignores whatever qualifying name has been typed.
    /// </summary>
    internal class WriteKeywordHint : KeywordHint
    {
        internal WriteKeywordHint(string text, HintDataSource dataSource)
            : base(text, dataSource)
        {
        }

        /// <summary>
        /// Checks whether the input name matches this hint.
        /// </summary>
        /// <param name="inName">The input object.</param>
        /// <returns>
        /// Always true.
        /// </returns>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            // Matches regardless of server, database, schema or name, including when all are
            // filled.
            return true;
        }
    }
}
