/*
 * Splits a CREATE or ALTER TRIGGER statement into a declaration and a body at the first AS, which
 * is placed in neither child. It then reads the declaration tokens to fill two properties.
 * DataSourceName joins the token texts after the first ON up to WITH, AFTER, FOR or INSTEAD.
 * ActionBasedOnSymbol takes the first token after AFTER, FOR or OF when that token is INSERT,
 * UPDATE or DELETE. Both properties are set only during InitializeChilds, and both helpers read
 * m_declaration, so they run after the split loop.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring.Types;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with CREATE/ALTER/DROP TRIGGER statement
    /// </summary>
    internal class CreateAlterTriggerStatement : Statement
    {
        /// <summary>
        /// First token after AFTER, FOR or OF in the declaration; null until GetActionHint finds
        /// one.
        /// </summary>
        private Token m_afterForAction;
        private BodyStatement m_body;
        private Statement m_declaration;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statement">Part of statement</param>
        public CreateAlterTriggerStatement(Statement statement)
            : base(statement, true)
        { }

        /// <summary>
        /// Property
        /// </summary>
        public Symbol ActionBasedOnSymbol { get; private set; }

        /// <summary>
        /// Property
        /// </summary>
        public ObjectName DataSourceName { get; private set; }

        /// <summary>
        /// Overriden property
        /// </summary>
        public override bool IsStatement
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the childs statements childs
        /// </summary>
        /// <returns>the childs</returns>
        public override IEnumerable<Statement> GetChilds()
        {
            // The body is null when the statement contains no AS.
            return new Statement[] { m_declaration, m_body };
        }

        /// <summary>
        /// Overriden method called after the first terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            m_declaration = new Statement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0} AS BEGIN END");

            Statement currentChild = m_declaration;

            foreach (TerminalToken terminalToken in Terminals)
            {
                if ((int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.As && m_body == null)
                {
                    m_body = new BodyStatement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "CREATE TRIGGER t1 ON o1 AFTER INSERT AS {0}");
                    currentChild = m_body;
                    continue;
                }

                currentChild.Terminals.Add(terminalToken);
            }

            DataSourceName = ParseObjectName();
            GetActionHint();

            // Without such a token, ActionBasedOnSymbol keeps its default value.
            if (m_afterForAction == null)
            {
                return;
            }

            // Example: 'INSTEAD OF DELETE' gives DELETE; any other token after the keyword leaves
            // the property unset.
            if ((int)m_afterForAction.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Insert ||
                (int)m_afterForAction.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Update ||
                (int)m_afterForAction.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Delete)
            {
                ActionBasedOnSymbol = m_afterForAction.Symbol;
            }
        }

        /// <summary>
        /// Detects action symbol (based on). This can only be insert, update or delete
        /// </summary>
        private void GetActionHint()
        {
            // The flag stays set after the keyword, so the first following token that is not
            // AFTER, FOR or OF is taken; for 'AFTER INSERT, UPDATE' that is INSERT alone.
            bool after = false;

            foreach (TerminalToken terminalToken in m_declaration.Terminals)
            {
                if ((int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.After)
                {
                    after = true;
                }
                else if ((int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.For)
                {
                    after = true;
                }
                else if ((int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Of)
                {
                    after = true;
                }
                else if (after)
                {
                    m_afterForAction = terminalToken;
                    break;
                }
            }
        }

        /// <summary>
        /// Texts are appended with no separator, so the tokens dbo, '.', t1 give 'dbo.t1'; when no
        /// ON occurs, nothing is appended.
        /// </summary>
        private ObjectName ParseObjectName()
        {
            bool on = false;

            System.Text.StringBuilder name = new System.Text.StringBuilder();

            foreach (TerminalToken terminalToken in m_declaration.Terminals)
            {
                // Only the first ON starts the name and is itself left out; a later ON is appended
                // as text.
                if ((int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.On && on == false)
                {
                    on = true;
                    continue;
                }

                // These keywords end the name only after ON has been seen; before that they are
                // skipped like every other token.
                if (((int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.With ||
                     (int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.After ||
                     (int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.For ||
                     (int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Instead) &&
                    on == true)
                {
                    break;
                }
                else
                {
                    if (on == true)
                    {
                        name.Append(terminalToken.Text);
                    }
                }
            }

            return new ObjectName(name.ToString());
        }
    }
}
