/*
 * Splits a token list into BEGIN…END blocks. A depth counter tracks nesting, and each outermost
 * block gets a BodyStatement holding the tokens inside it, without the outermost BEGIN and END and
 * without anything outside a block. The static helpers decide how many tokens a BEGIN or END
 * keyword spans, so BEGIN TRY counts as one two-token keyword and BEGIN TRANSACTION is not a block
 * marker. CaseFunctionStatement reuses IsBeginOfBeginStatement to keep its own depth.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class BeginEndStatement : Statement
    {
        #region Constructors

        internal BeginEndStatement(Statement statement)
            : base(statement, true)
        {
        }

        internal BeginEndStatement(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "{0}")
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds one body per outermost BEGIN…END block, in source order.
        /// </summary>
        private readonly List<BodyStatement> m_bodies = new List<BodyStatement>();

        #endregion

        #region Public Functions

        public override System.Collections.Generic.IEnumerable<Statement> GetChilds()
        {
            // Each call returns a new list, so changing it leaves m_bodies untouched.
            var result = new System.Collections.Generic.List<Statement>();

            foreach (BodyStatement body in m_bodies)
            {
                result.Add(body);
            }

            return result;
        }

        #endregion

        #region Protected Functions

        protected override void InternalInitializeChilds()
        {
            // Counts open BEGIN blocks and CASE expressions, since both are closed by END, so the
            // END of a CASE cannot close the enclosing block.
            int countBeginEnd = 0;
            BodyStatement currentBodyStatement = null;
            int i = 0;

            while (i < Terminals.Count)
            {
                switch (Terminals[i].Symbol.Index)
                {
                    case SYMBOL_CASE:
                        countBeginEnd++;
                        break;
                    case SYMBOL_BEGIN:
                        int beginItem = IsBeginOfBeginStatement(Terminals, i);
                        if (beginItem > 0)
                        {
                            // This skips the one or two keyword tokens. With i already advanced, i
                            // + j for j from -beginItem to -1 addresses them again when they are
                            // copied into a nested block.
                            i = i + beginItem;
                            if (countBeginEnd == 0)
                            {
                                // A block at depth zero starts a new body, and its keyword is not
                                // kept, so the body holds only the block's contents.
                                currentBodyStatement = new BodyStatement(this.SplitByGoResult, new Location(), "{0}");
                                m_bodies.Add(currentBodyStatement);
                            }
                            else if (countBeginEnd > 0)
                            {
                                for (var j = -beginItem; j < 0; j++)
                                {
                                    currentBodyStatement.Terminals.Add(Terminals[i + j]);
                                }
                            }
                            countBeginEnd++;
                            continue;
                        }
                        break;
                    case SYMBOL_END:
                        int endItem = IsEndOfBeginStatement(Terminals, i);
                        if (endItem > 0)
                        {
                            i = i + endItem;
                            if (countBeginEnd > 0)
                            {
                                // Only the END that takes the depth from 1 to 0 is left out,
                                // matching the BEGIN dropped when the body began. Example: BEGIN
                                // TRY x END TRY BEGIN CATCH y END CATCH yields two bodies, holding
                                // x and y.
                                if (countBeginEnd != 1)
                                {
                                    for (var j = -endItem; j < 0; j++)
                                    {
                                        currentBodyStatement.Terminals.Add(Terminals[i + j]);
                                    }
                                }
                                countBeginEnd--;
                            }

                            if (countBeginEnd == 0)
                            {
                                currentBodyStatement = null;
                            }
                            continue;
                        }
                        break;
                }
                // Tokens seen while no body is open, such as those before the first BEGIN, are
                // discarded.
                if (currentBodyStatement != null)
                {
                    currentBodyStatement.Terminals.Add(Terminals[i]);
                }
                i++;
            }
        }

        #endregion

        #region Static Fields

        private const int NO_NEXT_SYMBOL = 1;
        private const int SYMBOL_BEGIN = 234;
        private const int SYMBOL_CASE = 265;
        private const int SYMBOL_CATCH = 268;
        private const int SYMBOL_CONVERSATION = 343;
        private const int SYMBOL_DIALOG = 573;
        private const int SYMBOL_DISTRIBUTED = 583;
        private const int SYMBOL_END = 677;
        private const int SYMBOL_TRAN = 1506;
        private const int SYMBOL_TRANSACTION = 1507;
        private const int SYMBOL_TRY = 1518;

        #endregion

        #region Static Functions

        /// <summary>
        /// Returns NO_NEXT_SYMBOL for the last token, which matches none of the constants the
        /// callers test, so a trailing BEGIN or END falls to their default of one token.
        /// </summary>
        internal static int GetNextTerminalSymbolIndex(List<TerminalToken> terminalTokens, int index)
        {
            if (index + 1 >= terminalTokens.Count)
            {
                return NO_NEXT_SYMBOL;
            }
            return terminalTokens[index + 1].Symbol.Index;
        }

        /// <summary>
        /// Returns how many tokens the BEGIN at index spans: 2 before TRY or CATCH, and 0 before
        /// CONVERSATION, DIALOG, DISTRIBUTED, TRAN or TRANSACTION. It also returns 0 for an
        /// out-of-range index or a token that is not BEGIN, and 1 otherwise.
        /// </summary>
        internal static int IsBeginOfBeginStatement(List<TerminalToken> terminalTokens, int index)
        {
            if (index < 0 || index >= terminalTokens.Count || terminalTokens[index].Symbol.Index != SYMBOL_BEGIN)
            {
                return 0;
            }

            switch (GetNextTerminalSymbolIndex(terminalTokens, index))
            {
                case SYMBOL_CATCH:
                case SYMBOL_TRY:
                    return 2;
                case SYMBOL_CONVERSATION:
                case SYMBOL_DIALOG:
                case SYMBOL_DISTRIBUTED:
                case SYMBOL_TRAN:
                case SYMBOL_TRANSACTION:
                    return 0;
            }
            return 1;
        }

        /// <summary>
        /// Same contract for END: 2 before TRY or CATCH, 0 before CONVERSATION, out of range or on
        /// a token that is not END, otherwise 1.
        /// </summary>
        internal static int IsEndOfBeginStatement(List<TerminalToken> terminalTokens, int index)
        {
            if (index < 0 || index >= terminalTokens.Count || terminalTokens[index].Symbol.Index != SYMBOL_END)
            {
                return 0;
            }

            switch (GetNextTerminalSymbolIndex(terminalTokens, index))
            {
                case SYMBOL_CONVERSATION:
                    return 0;
                case SYMBOL_CATCH:
                case SYMBOL_TRY:
                    return 2;
            }
            return 1;
        }

        #endregion
    }
}
