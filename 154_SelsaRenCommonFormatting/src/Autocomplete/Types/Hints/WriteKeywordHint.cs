/*
 * A keyword hint whose CheckOnObjectName accepts every object name, whatever parts the name has.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class WriteKeywordHint : KeywordHint
    {
        internal WriteKeywordHint(string text, HintDataSource dataSource)
            : base(text, dataSource) {
        }

        internal override bool CheckOnObjectName(ObjectName inName) {
            return true;
        }
    }
}
