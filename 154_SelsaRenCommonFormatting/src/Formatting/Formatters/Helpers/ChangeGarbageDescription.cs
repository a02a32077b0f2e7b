/*
 * Base for rules that decide whether a terminal's garbage may be changed by a given action.
 */
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Helpers
{
    internal abstract class ChangeGarbageDescription
    {
        internal abstract bool AllowedChangeGarbage(
            TerminalToken terminal, ChangeGarbageAction action);
    }
}
