/*
 * Uses the base CheckStack and then takes the text of a symbol 2617 token among the topmost
 * tail-length tokens as the type name. It returns a definition even when no such token is found,
 * in which case the name is empty. Only the base sub context is serialized.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using static SelsaRen.Common.Formatting.Helpers.GrammarLoader;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers
{
    internal class SqlTypeTailAnalyzer : TailStackAnalyzer
    {
        #region Constructors

        internal SqlTypeTailAnalyzer(ParserSubContext subContext)
            : base(subContext)
        {
        }

        #endregion

        #region ITailStackAnalyzer Members

        public override DataType ObjectType => DataType.SqlTypeStackAnalyzer;

        public override SubContextDefinition AreMatched(ParserStack stack, int[] tail, out int matchedStatesCount)
        {
            if (CheckStack(stack, tail, out matchedStatesCount))
            {
                string name = string.Empty;

                // Uses the same window as the other analyzers: index stops the walk after
                // tail.Length tokens. A later, deeper 2617 token overwrites an earlier one, so the
                // deepest wins.
                int index = 1;
                foreach (Token token in stack.Tokens)
                {
                    if (token != null && token.Symbol.Index == 2617)
                    {
                        name = GrammarParserHelper.GetText(token);
                    }
                    index++;
                    if (index > tail.Length)
                    {
                        break;
                    }
                }

                return new SqlTypeSubContextDefinition(name) { SubContext = subContext };
            }

            // CheckStack has already set matchedStatesCount to 0 here.
            return null;
        }

        #endregion
    }
}
