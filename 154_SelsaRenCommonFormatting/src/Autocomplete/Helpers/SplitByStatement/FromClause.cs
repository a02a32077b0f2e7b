using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with FROM clause of Select, Update statements
    /// </summary>
    internal class FromClause : Statement
    {
        /// <summary>
        /// Gets the childs which are comma separated complex data source
        /// </summary>
        public List<ComplexDataSource> DataSources { get; } = new List<ComplexDataSource>();

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="splitByGoResult">Owner</param>
        /// <param name="beginLocation">Location where the statement starts</param>
        internal FromClause(SplitByGoResult splitByGoResult, Location beginLocation, FromLocation location)
            : base(splitByGoResult, beginLocation, "{0}")
        {
            // Any other value keeps the template "{0}".
            switch (location)
            {
                case FromLocation.Select:
                    SqlTemplate = "SELECT * {0}";
                    break;
                case FromLocation.Update:
                    SqlTemplate = "UPDATE [*] SET a=2 {0} ";
                    break;
                case FromLocation.Delete:
                    SqlTemplate = "DELETE FROM a {0}";
                    break;
            }
        }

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
            List<Statement> statements = new List<Statement>();

            foreach (ComplexDataSource dataSource in DataSources)
            {
                statements.Add(dataSource);
            }

            return statements;
        }

        /// <summary>
        /// Overriden method called after the first Terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // Tokens up to FROM are removed, then each comma-separated part becomes one complex
            // data source; empty parts are skipped.
            List<List<TerminalToken>> terminalsChildsCollection = TerminalsHelper.SplitByComma1(TerminalsHelper.RemoveTerminalsBefore(Terminals, (int)SelsaRenMssqlTSqlConstants.Symbols.From));

            foreach (List<TerminalToken> terminalsChildCollection in terminalsChildsCollection)
            {
                if (terminalsChildCollection.Count > 0)
                {
                    ComplexDataSource dataSource = new ComplexDataSource(SplitByGoResult, terminalsChildCollection[0].Location);
                    dataSource.Terminals.AddRange(terminalsChildCollection);
                    DataSources.Add(dataSource);
                }
            }

            foreach (ComplexDataSource dataSource in DataSources)
            {
                dataSource.InitializeChilds();
            }
        }
    }
}
