/*
 * Turns the tokens of one block body into child statements. The body's script text is parsed again
 * in statement-splitting mode, and each statement the parser reports becomes a child whose
 * location is moved from parse-relative to document coordinates. The children then go with the
 * terminals to SplitByGoResult.ProcessStatements, and each one is replaced by the result of
 * Autocomplete.ProcessCurrentStatement.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class BodyStatement : Statement
    {
        #region Constructors

        internal BodyStatement(SplitByGoResult splitByGoResult, Location beginLocation, string sqlTemplate)
            : base(splitByGoResult, beginLocation, sqlTemplate)
        {
        }

        #endregion

        #region Fields

        private readonly List<Statement> m_statements = new List<Statement>();

        #endregion

        #region Public Functions

        public override System.Collections.Generic.IEnumerable<Statement> GetChilds()
        {
            return m_statements;
        }

        #endregion

        #region Protected Functions

        protected override void InternalInitializeChilds()
        {
            // An empty body keeps no children and leaves BeginLocation unchanged.
            if (Terminals.Count == 0)
            {
                return;
            }

            // This must be set before parsing, because StatementActionHandler adds this location
            // to every reported position.
            BeginLocation = new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(Terminals[0].Location);

            string src = GenerateScript();
            using (var theParser = new Parser(new Tokenizer(GrammarLoader.Grammar)))
            {
                theParser.StatementAction += StatementActionHandler;
                // Reports that arrive without a statementRoot become children flagged
                // IsErrorStatement.
                theParser.States = Parser.OptionStates.SplitByStatement | Parser.OptionStates.BuildErrorStatement;
                theParser.Run(src, Tokenizer.DataSource.String);
            }

            SplitByGoResult.ProcessStatements(m_statements, Terminals);

            for (var i = 0; i < m_statements.Count; i++)
            {
                if (m_statements[i] != null)
                {
                    m_statements[i] = Autocomplete.ProcessCurrentStatement(m_statements[i]);
                }
            }
        }

        #endregion

        #region Private Functions

        private void StatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement)
        {
            SelsaRen.Common.Formatting.SyntaxHighlighting.Location newLocation = (statementRoot == null || statementRoot.Empty) ?
                new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location) : new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(statementRoot.Location);

            newLocation.Position += this.BeginLocation.Position;
            newLocation.Line += this.BeginLocation.Line;
            if (newLocation.Line == this.BeginLocation.Line)
            {
                newLocation.Column += this.BeginLocation.Column;
            }

            Statement item = new Statement(this.SplitByGoResult, newLocation, "{0}", true);
            item.IsErrorStatement = statementRoot == null;

            m_statements.Add(item);
        }

        #endregion
    }
}
