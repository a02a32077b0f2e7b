/*
 * Matches the top of a parser stack against a set of tail state ids and rebuilds a name from the
 * tokens found there. It walks the stack from the top down, collects text from tokens whose symbol
 * is in a fixed set, and counts tokens with symbol index 21 as parts. The part count decides
 * between a normal definition, an error definition or no match. The part limit is saved and
 * restored after the base sub context.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using SelsaRen.Common.Formatting.Extensions;
using static SelsaRen.Common.Formatting.Helpers.GrammarLoader;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers
{
    internal class NextValueForTailAnalyzer : TailStackAnalyzer
    {
        #region Constructors

        internal NextValueForTailAnalyzer(ParserSubContext subContext)
            : base(subContext)
        {
            maxPartCount = 3;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Symbol indexes whose token text goes into the name. Any other token in the tail still
        /// counts as matched but adds no text.
        /// </summary>
        private static readonly BitSet allowedTokens = new BitSet(
            new[]
            {
                829,
                21,
                2398,
                2399
            }
        );

        private int maxPartCount;

        #endregion

        #region ITailStackAnalyzer

        public override DataType ObjectType => DataType.ObjectNameStackAnalyzer;

        /// <summary>
        /// tail is treated as a set: a state matches if its id appears anywhere in tail, and the
        /// walk stops at the first state from the top that does not.
        /// </summary>
        public override SubContextDefinition AreMatched(ParserStack stack, int[] tail, out int matchedStatesCount)
        {
            string name = string.Empty;
            int partsCount = 0;

            matchedStatesCount = 0;
            for (int i = stack.GetStateIds().Length - 1; i >= 0; i--)
            {
                if (Array.IndexOf(tail, stack.GetStateIds()[i]) < 0)
                {
                    break;
                }

                if (stack.GetStates()[i].Token != null && allowedTokens.GetBit(stack.GetStates()[i].Token.Symbol.Index))
                {
                    // Prepending restores left-to-right order because the walk runs top down:
                    // tokens a, b, c from bottom to top give c, then bc, then abc.
                    name = $"{GrammarParserHelper.GetText(stack.GetStates()[i].Token)}{name}";
                    if (stack.GetStates()[i].Token.Symbol.Index == 21)
                    {
                        partsCount++;
                    }
                }

                matchedStatesCount++;
            }

            // With the limit of 3, one or two parts give a NextValueFor definition, and three or
            // more give the same definition marked as an error. No parts at all yields null and
            // resets matchedStatesCount to 0.
            if (partsCount > 0)
            {
                if (partsCount < maxPartCount)
                {
                    SubContextDefinition subContextDefinition = new NextValueSubContextDefinition(name) { SubContext = ParserSubContext.NextValueFor };

                    return (subContextDefinition);
                }
                else if (name.Length > 0)
                {
                    SubContextDefinition subContextDefinition = new NextValueSubContextDefinition(name) { SubContext = ParserSubContext.NextValueFor, IsErrorDefinition = true };

                    return (subContextDefinition);
                }
            }
            matchedStatesCount = 0;

            return null;
        }

        public override void LoadData(SerializationReader reader)
        {
            base.LoadData(reader);

            // Read after the base fields, in the order SaveData writes them.
            maxPartCount = reader.ReadInt32();
        }

        public override void SaveData(SerializationWriter writer)
        {
            base.SaveData(writer);

            writer.Write(maxPartCount);
        }

        #endregion
    }
}
