/*
 * When IntArrayHelper.EndWith matches the state ids against the tail, picks a name from the
 * topmost tail-length tokens. It returns the name in a TextFunctionSubContextDefinition with this
 * analyzer's sub context, even when the name is empty.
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
    internal class TextFunctionCallTailAnalyzer : TailStackAnalyzer
    {
        #region Constructors

        internal TextFunctionCallTailAnalyzer(ParserSubContext subContext)
            : base(subContext)
        {
        }

        #endregion

        #region ITailStackAnalyzer Members

        public override DataType ObjectType => DataType.TextFunctionAnalyzer;

        public override SubContextDefinition AreMatched(ParserStack stack, int[] tail, out int matchedStatesCount)
        {
            if (IntArrayHelper.EndWith(stack.GetStateIds(), tail))
            {
                matchedStatesCount = tail.Length;
                string name = string.Empty;

                int index = 1;
                // Once a symbol 334 or 774 token is seen, any later 2398 tokens are ignored.
                bool firstIdentifierNotFound = true;
                foreach (Token token in stack.Tokens)
                {
                    if (token != null)
                    {
                        switch (token.Symbol.Index)
                        {
                            case 334:
                            case 774:
                                firstIdentifierNotFound = false;
                                break;
                            case 2398:
                                // Only the first 2398 token from the top counts, and only if it
                                // comes before any 334 or 774 token. Top first, [2398 a, 774, 2398
                                // b] gives a, while [774, 2398 b] gives an empty name.
                                if (firstIdentifierNotFound && string.IsNullOrEmpty(name))
                                {
                                    name = GrammarParserHelper.GetText(token);
                                }
                                break;
                        }
                    }
                    // index stops the walk after tail.Length tokens from the top.
                    index++;
                    if (index > tail.Length)
                    {
                        break;
                    }
                }

                // An empty name becomes a null TableName in the definition.
                return new TextFunctionSubContextDefinition(name) { SubContext = subContext };
            }
            matchedStatesCount = 0;
            return null;
        }

        #endregion
    }
}
