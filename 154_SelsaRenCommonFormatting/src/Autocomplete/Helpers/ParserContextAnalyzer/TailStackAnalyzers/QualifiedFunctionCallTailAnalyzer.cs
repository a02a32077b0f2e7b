/*
 * When IntArrayHelper.EndWith matches the stack's state ids against the tail, this analyzer reads
 * two things from the topmost tail-length tokens: a name from a symbol 2398 token and a
 * nonterminal from a symbol 2211 token. It returns them in a definition that carries this
 * analyzer's sub context.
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
    internal class QualifiedFunctionCallTailAnalyzer : TailStackAnalyzer
    {
        #region Constructors

        internal QualifiedFunctionCallTailAnalyzer(ParserSubContext subContext)
            : base(subContext)
        {
        }

        #endregion

        #region ITailStackAnalyzer Members

        public override DataType ObjectType => DataType.QualifiedFunctionAnalyzer;

        public override SubContextDefinition AreMatched(ParserStack stack, int[] tail, out int matchedStatesCount)
        {
            if (IntArrayHelper.EndWith(stack.GetStateIds(), tail))
            {
                matchedStatesCount = tail.Length;
                string name = string.Empty;
                NonterminalToken parameters = null;

                // index counts the tokens seen, so exactly tail.Length tokens from the top are
                // examined, or fewer if the stack is shorter. With a tail of 3, the loop breaks
                // after the third token, when index becomes 4.
                int index = 1;
                foreach (Token token in stack.Tokens)
                {
                    if (token != null)
                    {
                        // Tokens arrive top first and later hits overwrite earlier ones, so the
                        // deepest matching token in the window wins. A 2211 token that is not a
                        // NonterminalToken sets parameters to null.
                        switch (token.Symbol.Index)
                        {
                            case 2211:
                                parameters = token as NonterminalToken;
                                break;
                            case 2398:
                                name = GrammarParserHelper.GetText(token);
                                break;
                        }
                    }
                    index++;
                    if (index > tail.Length)
                    {
                        break;
                    }
                }

                // Without a name there is no definition, but matchedStatesCount stays at
                // tail.Length.
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                return new QualifiedFunctionCallDefinition(name, parameters) { SubContext = subContext };
            }

            matchedStatesCount = 0;
            return null;
        }
        #endregion
    }
}
