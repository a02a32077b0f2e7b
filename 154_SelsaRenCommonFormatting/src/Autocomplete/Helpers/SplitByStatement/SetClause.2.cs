/*
 * Splits the assignments of an update into one child statement for each comma-separated segment.
 * Terminals before symbol 1368 are removed, and TerminalsHelper.SplitByComma1 splits the rest.
 * Each non-empty segment becomes a Statement located at its first terminal, with a template that
 * wraps it in UPDATE ... SET so it parses on its own.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Set clause
    /// </summary>
    internal class SetClause : Statement
    {
        private readonly List<Statement> columns = new List<Statement>();

        internal SetClause(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "UPDATE a SET {0}")
        {
        }

        public override IEnumerable<Statement> GetChilds()
        {
            // Returns a new list, so changes to it do not reach columns.
            List<Statement> result = new List<Statement>();
            result.AddRange(columns);
            return result;
        }

        public override bool IsStatement
        {
            get { return false; }
        }

        /// <summary>
        /// Internal initialize childs
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            List<List<TerminalToken>> statemnentMacroSegments = TerminalsHelper.SplitByComma1(TerminalsHelper.RemoveTerminalsBefore(Terminals, 1368));
            foreach (List<TerminalToken> terminals in statemnentMacroSegments)
                if (terminals.Count > 0)
                {
                    Statement stmt = new Statement(SplitByGoResult, terminals[0].Location, "UPDATE a SET {0}");
                    stmt.Terminals.AddRange(terminals);
                    columns.Add(stmt);
                }
        }
    }
}
