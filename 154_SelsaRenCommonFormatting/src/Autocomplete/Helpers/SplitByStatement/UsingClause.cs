/*
 * Collects the tokens after USING into a single ComplexDataSource child. It iterates over what
 * TerminalsHelper.RemoveTerminalsBefore returns for the USING symbol, creates the data source at
 * the first non-null token's location, appends each token, and then initializes it. When no token
 * remains, GetChilds returns a one-element array holding null.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class UsingClause : Statement
    {
        public UsingClause(SplitByGoResult splitByGoResult, Location beginLocation, string sqlTemplate)
            : base(splitByGoResult, beginLocation, sqlTemplate)
        {
        }

        public ComplexDataSource Datasource { get; private set; }
        public override bool IsStatement
        {
            get { return false; }
        }

        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { Datasource };
        }

        protected override void InternalInitializeChilds()
        {
            foreach (var terminalToken in TerminalsHelper.RemoveTerminalsBefore(Terminals, (int)SymbolType.USING))
            {
                if (terminalToken != null)
                {
                    if (Datasource == null)
                    {
                        Datasource = new ComplexDataSource(SplitByGoResult,
                            new Location(terminalToken.Location)
                            );
                    }
                    Datasource.Terminals.Add(terminalToken);
                }
            }

            if (Datasource != null)
                Datasource.InitializeChilds();
        }
    }
}
