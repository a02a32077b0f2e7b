using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// DataSource Represents a set data source with optional alias 
    /// </summary>
    internal class DataSource : Statement
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="splitByGoResult">Owner</param>
        /// <param name="beginLocation">Location where the statement starts</param>
        internal DataSource(SplitByGoResult splitByGoResult, SelsaRen.Common.Formatting.SyntaxHighlighting.Location beginLocation)
            : base(splitByGoResult, beginLocation, "SELECT * FROM {0}")
        { }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="splitByGoResult">Owner</param>
        /// <param name="beginLocation">Location where the statement starts</param>
        internal DataSource(SplitByGoResult splitByGoResult, SelsaRen.Common.GrammarParser.Location beginLocation)
            : this(splitByGoResult, new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(beginLocation))
        {
        }

        /// <summary>
        /// Gets the child representing the data source
        /// </summary>
        public Statement DetailDataSource { get; private set; }

        /// <summary>
        /// Overriden property
        /// </summary>
        public override bool IsStatement
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the childs statements childs
        /// </summary>
        /// <returns>the childs</returns>
        public override IEnumerable<Statement> GetChilds()
        {
            // The array may hold a null child when no detail source was found.
            return new Statement[] { DetailDataSource };
        }

        /// <summary>
        /// Overriden method called after the first terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // Brackets are removed on a copy, so the Terminals of this source stay unchanged.
            List<TerminalToken> terminals = new List<TerminalToken>(Terminals);

            TerminalsHelper.RemoveRoundBrackets(terminals);

            // Only a bracketed source or a SELECT gets a detail child; a plain table name leaves
            // DetailDataSource null.
            if (terminals.Count > 0)
            {
                switch (terminals[0].Symbol.Index)
                {
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.LRoundBracket:
                        {
                            AliasDataSource element = new AliasDataSource(SplitByGoResult, terminals[0].Location);
                            element.Terminals.AddRange(terminals);
                            DetailDataSource = element;
                            break;
                        }
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Select:
                        {
                            DetailDataSource = new SelectStatement(SplitByGoResult, terminals[0].Location);
                            DetailDataSource.Terminals.AddRange(terminals);
                            break;
                        }
                }
            }

            DetailDataSource?.InitializeChilds();
        }
    }
}
