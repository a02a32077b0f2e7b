/*
 * Builds an object name from the topmost run of parser states whose ids are in the tail. Tokens
 * with symbol indexes in a fixed set supply the text, and those with index 21 or 24 count as
 * parts. For symbol 24 tokens, every :: is removed from the text. A token whose text equals the
 * name of either listed keyword symbol is left out of the name. The part limit comes from the
 * constructor or from the serialized data.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using SelsaRen.Common.Formatting.Extensions;
using static SelsaRen.Common.Formatting.Helpers.GrammarLoader;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers
{
    internal class ObjectNameTailAnalyzer : TailStackAnalyzer
    {
        #region Constructors

        internal ObjectNameTailAnalyzer(ParserSubContext subContext, int partCount)
            : base(subContext)
        {
            m_maxPartCount = partCount;
        }

        #endregion

        #region Methods

        private static readonly BitSet s_allowedTokens = new BitSet(
            new[]
            {
                829,
                24,
                21,
                2398,
                2399
            }
        );

        /// <summary>
        /// Symbol table indexes of keywords whose exact text, compared case-sensitively, is dropped
        /// from the name.
        /// </summary>
        private static readonly List<int> s_notAllowedKeywords = new List<int>()
        {
            1072,
            1318
        };

        private int m_maxPartCount;

        #endregion

        #region ITailStackAnalyzer

        public override DataType ObjectType => DataType.ObjectNameStackAnalyzer;

        public override SubContextDefinition AreMatched(ParserStack stack, int[] tail, out int matchedStatesCount)
        {
            string name = string.Empty;
            int partsCount = 0;


            matchedStatesCount = 0;
            // Walks from the top while each state id appears anywhere in tail. Every walked state
            // counts toward matchedStatesCount, even when its token adds no text.
            for (int i = stack.GetStateIds().Length - 1; i >= 0; i--)
            {
                if (Array.IndexOf(tail, stack.GetStateIds()[i]) < 0)
                {
                    break;
                }

                var token = stack.GetStates()[i].Token;

                if (token != null && s_allowedTokens.GetBit(token.Symbol.Index))
                {
                    string tokenText = GrammarParserHelper.GetText(token);


                    if (token.Symbol.Index == 24)
                    {
                        tokenText = tokenText.Replace("::", string.Empty);
                    }

                    Symbol foundSymbol = null;
                    // Looks up each listed keyword symbol and keeps the last one whose Name equals
                    // the token text; only whether any matched matters.
                    foreach (var keywordSymbol in s_notAllowedKeywords.Select(keyword => SelsaRen.Common.Formatting.Helpers.GrammarLoader.Grammar.GetSymbolTable()[keyword]).Where(symbol => symbol.Name == tokenText))
                    {
                        foundSymbol = keywordSymbol;
                    }

                    if (foundSymbol == null)
                    {
                        name = $"{tokenText}{name}";
                    }

                    // A skipped keyword still counts as a part when its symbol index is 21 or 24.
                    if (token.Symbol.Index == 21 || token.Symbol.Index == 24)
                    {
                        partsCount++;
                    }
                }

                matchedStatesCount++;
            }

            // With a limit of 2, one part gives a normal definition and two or more give an error
            // definition. An empty name under the limit gives null. No parts gives null with
            // matchedStatesCount reset to 0.
            if (partsCount > 0)
            {
                if (partsCount < m_maxPartCount)
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        return null;
                    }
                    SubContextDefinition subContextDefinition = new ObjectNameSubContextDefinition(name);

                    return (subContextDefinition);
                }
                else if (name.Length > 0)
                {
                    SubContextDefinition subContextDefinition = new ObjectNameSubContextDefinition(name) { IsErrorDefinition = true };

                    return (subContextDefinition);
                }
            }
            matchedStatesCount = 0;
            return null;
        }

        public override void LoadData(SerializationReader reader)
        {
            base.LoadData(reader);

            m_maxPartCount = reader.ReadInt32();
        }

        public override void SaveData(SerializationWriter writer)
        {
            base.SaveData(writer);

            writer.Write(m_maxPartCount);
        }

        #endregion
    }
}
