/*
 * Re-parses the terminals of a block to find the statements inside it. InternalInitializeChilds
 * builds the script text and runs the grammar parser. StatementActionHandler adds one Statement
 * for each statement the parser reports, moving its location from script coordinates to document
 * coordinates. The list is then passed with this body's terminals to
 * SplitByGoResult.ProcessStatements. Each non-null entry is then replaced by the result of
 * Autocomplete.ProcessCurrentStatement.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Body statement
    /// </summary>
    [SuppressMessage(
         "SelsaRenRules",
         "AX1201:SelsaRenRules has found a syntax violation inside the current assembly. Violating type: 'AXS1003: Generic collections should be used instead of the legacy ArrayList or CollectionBase types.' ",
         Justification = "Suppressed in the scope of 6.0 code review.")]
    internal class BodyStatement : Statement
    {
        readonly List<Statement> m_statements = new List<Statement>();

        internal BodyStatement(SplitByGoResult splitByGoResult, SelsaRen.Common.GrammarParser.Location beginLocation, string sqlTemplate)
            : base(splitByGoResult, beginLocation, sqlTemplate)
        {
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
            if (Terminals.Count == 0)
                return;
            // The classes shown create bodies with an empty location, so the real start is taken
            // from the first terminal before the handler uses it as the offset.
            BeginLocation = new Location(Terminals[0].Location);
            string sqlText = GenerateScript();

            using (Parser parser = new Parser(new Tokenizer(GrammarLoader.Grammar)))
            {
                parser.StatementAction += StatementActionHandler;
                parser.States = Parser.OptionStates.ObjectIdentifierMeta | Parser.OptionStates.BuildConcreteTree;
                parser.Run(sqlText, Tokenizer.DataSource.Cache);
            }
            SplitByGoResult.ProcessStatements(m_statements, Terminals);

            for (int i = 0; i < m_statements.Count; i++)
            {
                if (m_statements[i] != null)
                {
                    m_statements[i] = Autocomplete.ProcessCurrentStatement(m_statements[i]);
                }
            }
        }

        void StatementActionHandler(ParserState action, SelsaRen.Common.GrammarParser.Location location, NonterminalToken statementRoot, string errorStatement)
        {
            Location statementLocation = (null == statementRoot || statementRoot.Empty) ?
                new Location(location) :
                new Location(statementRoot.Location);

            statementLocation.Position += BeginLocation.Position;
            statementLocation.Line += BeginLocation.Line;

            if (statementLocation.Line == BeginLocation.Line)
                statementLocation.Column += BeginLocation.Column;

            Statement stmt = new Statement(SplitByGoResult, statementLocation, "{0}", true) {IsErrorStatement = null == statementRoot};

            m_statements.Add(stmt);
        }
    }
}
