/*
 * Splits a block into BodyStatement children, one for each top-level pair of opener and closer.
 * InternalInitializeChilds scans the terminals with a depth counter. An opener (234 accepted by
 * IsBeginOfBeginStatement) at depth 0 starts a new body, and the tokens up to the matching closer
 * (677 accepted by IsEndOfBeginStatement) are copied into it. The outermost opener and closer
 * themselves are left out. Nested openers and closers, and 265 tokens, which also raise the depth,
 * are copied into the current body. CaseFunctionStatement also calls IsBeginOfBeginStatement.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Begin end statement
    /// </summary>
    [SuppressMessage(
         "SelsaRenRules",
         "AX1201:SelsaRenRules has found a syntax violation inside the current assembly. Violating type: 'AXS1003: Generic collections should be used instead of the legacy ArrayList or CollectionBase types.' ",
         Justification = "Suppressed in the scope of 6.0 code review.")]
    internal class BeginEndStatement : Statement
    {
        readonly List<BodyStatement> m_bodies = new List<BodyStatement>();

        /// <summary>
        /// Create new BeginEndStatement
        /// </summary>
        /// <param name="statement">Statement</param>
        internal BeginEndStatement(Statement statement)
            : base(statement, true)
        {
        }

        /// <summary>
        /// Create new BeginEndStatement
        /// </summary>
        /// <param name="splitByGoResult">SplitByGoResult</param>
        /// <param name="beginLocation">Begin location</param>
        internal BeginEndStatement(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "{0}")
        {
        }

        /// <summary>
        /// Get childs
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Statement> GetChilds()
        {
            List<Statement> result = new List<Statement>();
            foreach (BodyStatement bodyStatement in m_bodies)
                result.Add(bodyStatement);
            return result;
        }

        /// <summary>
        /// Is begin of BEGIN ... END statement
        /// </summary>
        /// <param name="terminalTokens">Terminal tokens</param>
        /// <param name="index">Index</param>
        /// <returns>0 - false, 1 - BEGIN, 2 - BEGIN TRANSACTION</returns>
        internal static int IsBeginOfBeginStatement(List<TerminalToken> terminalTokens, int index)
        {
            // An out-of-range index or a token other than 234 yields 0, so callers may pass any
            // index.
            if (index < 0 || index >= terminalTokens.Count || terminalTokens[index].Symbol.Index != 234)
                return 0;

            int index2 = GetNextTerminalSymbolIndex(terminalTokens, index);

            // The result doubles as the keyword's length in tokens. It is 2 when the next token is
            // 268 or 1518, 0 for the five rejecting symbols, and 1 otherwise, including when there
            // is no next token.
            switch (index2)
            {
                case 268:
                case 1518:
                    return 2;
                case 343:
                case 573:
                case 583:
                case 1506:
                case 1507:
                    return 0;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Is end of BEGIN ... END statement
        /// </summary>
        /// <param name="terminalTokens">Terminal tokens</param>
        /// <param name="index">Index</param>
        /// <returns>0 - false, 1 - END, 2 - END TRANSACTION</returns>
        internal static int IsEndOfBeginStatement(List<TerminalToken> terminalTokens, int index)
        {
            if (index < 0 || index >= terminalTokens.Count || terminalTokens[index].Symbol.Index != 677)
                return 0;

            switch (GetNextTerminalSymbolIndex(terminalTokens, index))
            {
                case 268:
                case 1518:
                    return 2;
                case 343:
                    return 0;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Get next token kind index
        /// </summary>
        /// <param name="terminalTokens"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal static int GetNextTerminalSymbolIndex(List<TerminalToken> terminalTokens, int index)
        {
            // With no next token, 1 is returned; no case in either caller matches it, so both
            // callers fall to their default branch.
            if (index + 1 >= terminalTokens.Count)
                return 1;
            return terminalTokens[index + 1].Symbol.Index;
        }

        /// <summary>
        /// Internal initialize childs
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            int depth = 0;
            BodyStatement bodyStatement = null;
            int i = 0;
            // Example: 234, X, 677 gives one body holding only X. The opener raises depth to 1, X
            // is copied, and the closer lowers depth to 0 without being copied.
            while (i < Terminals.Count)
            {
                int addedTokensCount = 0;

                switch (Terminals[i].Symbol.Index)
                {
                    // Raising depth here lets the 677 that closes this construct be copied as an
                    // inner closer instead of ending the body.
                    case 265:
                        ++depth;
                        break;
                    // begin begin
                    case 234:
                        addedTokensCount = IsBeginOfBeginStatement(Terminals, i);
                        if (addedTokensCount > 0)
                        {
                            i += addedTokensCount;
                            if (0 == depth)
                            {
                                // The body's location is left empty; BodyStatement takes it from
                                // its first terminal.
                                bodyStatement = new BodyStatement(SplitByGoResult, new Location(), "{0}");
                                m_bodies.Add(bodyStatement);
                            }
                            else
                            {
                                // n runs from -count to -1 to copy the skipped keyword tokens:
                                // with count 2 and i now 7, tokens 5 and 6 are added.
                                for (int n = -addedTokensCount; n < 0; ++n)
                                    bodyStatement.Terminals.Add(Terminals[i + n]);
                            }
                            ++depth;
                            // continue sends the token now at i through the switch, instead of
                            // letting the code below copy it unexamined.
                            continue;
                        }
                        break;
                    // end end
                    case 677:
                        addedTokensCount = IsEndOfBeginStatement(Terminals, i);
                        if (addedTokensCount > 0)
                        {
                            i += addedTokensCount;
                            if (depth > 0)
                            {
                                // Only the closer at depth 1 is left out; inner closers are
                                // copied.
                                if (1 != depth)
                                {
                                    for (int n = -addedTokensCount; n < 0; ++n)
                                        bodyStatement.Terminals.Add(Terminals[i + n]);
                                }
                                --depth;
                            }
                            // A closer at depth 0 is consumed without effect. Until the next
                            // top-level opener, bodyStatement is null and tokens are dropped.
                            if (0 == depth)
                                bodyStatement = null;
                            continue;
                        }
                        break;
                }

                if (null != bodyStatement)
                    bodyStatement.Terminals.Add(Terminals[i]);
                i++;
            }
        }
    }
}
