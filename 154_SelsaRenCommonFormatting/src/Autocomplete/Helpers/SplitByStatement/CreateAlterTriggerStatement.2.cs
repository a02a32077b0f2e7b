/*
 * Splits a trigger definition into a header and a body at its first 156 token, leaving that token
 * out of both. It then reads two facts from the header. ParseObjectName joins the text of the
 * tokens after the first 1090, up to one of four stop symbols, into DataSourceName. GetActionHint
 * finds the first non-marker token after a 754, 64 or 1077 marker. If that token's symbol is 557,
 * 1543 or 861, ActionBasedOnSymbol takes the symbol; otherwise ActionBasedOnSymbol stays unset.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Create trigger statement
    /// </summary>
    [SuppressMessage(
         "SelsaRenRules",
         "AX1201:SelsaRenRules has found a syntax violation inside the current assembly. Violating type: 'AXS1003: Generic collections should be used instead of the legacy ArrayList or CollectionBase types.' ",
         Justification = "Suppressed in the scope of 6.0 code review.")]
    internal class CreateAlterTriggerStatement : Statement
    {
        Statement m_declaration;
        BodyStatement m_body;

        //for deleted table
        Token m_afterForAction;

        public CreateAlterTriggerStatement(Statement statement)
            : base(statement, true)
        {
        }

        public ObjectName DataSourceName
        {
            get;
            private set;
        }

        public Symbol ActionBasedOnSymbol
        {
            get;
            private set;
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
            return new Statement[] { m_declaration, m_body };
        }

        /// <summary>
        /// Internal initialize childs
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            m_declaration = new Statement(SplitByGoResult, new Location(), "{0} AS BEGIN END");
            Statement statement = m_declaration;
            foreach (TerminalToken terminal in Terminals)
            {
                // Once the body exists, further 156 tokens take the else branch and are copied
                // into it.
                if (terminal.Symbol.Index == 156 && null == m_body)
                {
                    m_body = new BodyStatement(SplitByGoResult, new Location(), "CREATE TRIGGER t1 ON o1 AFTER INSERT AS {0}");
                    statement = m_body;
                }
                else
                    statement.Terminals.Add(terminal);
            }

            // Both helpers read m_declaration, so they must run after the split above.
            DataSourceName = ParseObjectName();
            GetActionHint();
            if (null == m_afterForAction)
                return;
            switch (m_afterForAction.Symbol.Index)
            {
                case 557:
                case 1543:
                case 861:
                    ActionBasedOnSymbol = m_afterForAction.Symbol;
                    break;
            }
        }

        ObjectName ParseObjectName()
        {
            bool isAfterOnKeyword = false;

            StringBuilder sb = new StringBuilder();
            foreach (TerminalToken terminal in m_declaration.Terminals)
            {
                int symbolIndex = terminal.Symbol.Index;
                // Only the first 1090 opens the name; a later 1090 inside the name is appended as
                // text.
                if (symbolIndex == 1090 && !isAfterOnKeyword)
                {
                    isAfterOnKeyword = true;
                    continue;
                }
                if (isAfterOnKeyword && (symbolIndex == 1594 || symbolIndex == 64 || symbolIndex == 862 || symbolIndex == 754))
                    break;
                // Text is appended with nothing between tokens. Example: 1090, dbo, ., t1, 754
                // gives dbo.t1.
                if (isAfterOnKeyword)
                    sb.Append(terminal.Text);
            }
            return new ObjectName(sb.ToString());
        }

        void GetActionHint()
        {
            bool isAfterOnKeyword = false;
            foreach (var terminal in m_declaration.Terminals)
            {
                // Example: 754, 64, 557 skips both markers and picks 557. A marker as the last
                // token leaves the field null.
                switch (terminal.Symbol.Index)
                {
                    case 754:
                        isAfterOnKeyword = true;
                        break;
                    case 64:
                        isAfterOnKeyword = true;
                        break;
                    case 1077:
                        isAfterOnKeyword = true;
                        break;
                    default:
                        if (isAfterOnKeyword)
                        {
                            m_afterForAction = terminal;
                            return;
                        }
                        break;
                }
            }
        }
    }
}
