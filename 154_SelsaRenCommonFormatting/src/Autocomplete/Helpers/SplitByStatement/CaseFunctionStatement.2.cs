/*
 * Splits the terminals into child statements at top-level separator tokens. Each 1485 or 1589
 * token met at depth 0 starts a new child and is itself left out. Every later token is appended to
 * the newest child, and tokens before the first separator are dropped. Depth rises on 265 and on
 * any 234 accepted by BeginEndStatement.IsBeginOfBeginStatement, and falls on 677, so separators
 * inside nested blocks do not split.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Case statement
    /// </summary>
    [SuppressMessage(
         "SelsaRenRules",
         "AX1201:SelsaRenRules has found a syntax violation inside the current assembly. Violating type: 'AXS1003: Generic collections should be used instead of the legacy ArrayList or CollectionBase types.' ",
         Justification = "Suppressed in the scope of 6.0 code review.")]
    internal class CaseFunctionStatement : Statement
    {
        readonly List<Statement> m_statements = new List<Statement>();

        /// <summary>
        /// Create new CaseStatement
        /// </summary>
        /// <param name="statement">Statement</param>
        internal CaseFunctionStatement(Statement statement)
            : base(statement, true)
        {
        }

        public override bool IsStatement
        {
            get { return true; }
        }

        /// <summary>
        /// Get child
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Statement> GetChilds()
        {
            return m_statements;
        }

        /// <summary>
        /// Internal initialize childs
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // Example: A, 1485, B, C, 1589, D gives children [B, C] and [D]; A is dropped.
            int depth = 0;
            Statement statement = null;
            int i = 0;
            while (i < Terminals.Count)
            {
                switch (Terminals[i].Symbol.Index)
                {
                    case 265:
                        ++depth;
                        break;
                    case 1485:
                    case 1589:
                        if (0 == depth)
                        {
                            // The child gets an empty location; nothing here sets it.
                            statement = new Statement(SplitByGoResult, new Location(), "{0}");
                            m_statements.Add(statement);
                            ++i;
                            continue;
                        }
                        break;
                    // begin begin
                    case 234:
                        // Unlike in BeginEndStatement, a two-token opener is not skipped here:
                        // both tokens are copied, and only the depth changes.
                        if (0 < BeginEndStatement.IsBeginOfBeginStatement(Terminals, i))
                            ++depth;
                        break;
                    // end end
                    case 677:
                        // The guard keeps depth from going negative when a closer has no opener.
                        if (depth > 0)
                            --depth;
                        break;
                }
                if (null != statement)
                    statement.Terminals.Add(Terminals[i]);
                ++i;
            }
        }
    }
}
