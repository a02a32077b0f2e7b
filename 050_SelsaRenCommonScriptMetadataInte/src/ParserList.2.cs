/*
 * Holds one lazily built MsSQL grammar and two parsers over it in static fields, shared by all
 * callers through the singleton Instance. GetParser builds the grammar and the statement parser on
 * first use. Parse reconfigures that shared parser on each call for statement callbacks, while
 * ParseFull uses a second parser over the same grammar to return a whole token tree. UnloadGrammar
 * drops all three, so the next call rebuilds them.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal
{
    using System.Collections.Generic;

    using SelsaRen.Common.GrammarParser;
    using SelsaRen.Common.GrammarParser.Tokens;

    /// <summary>
    /// class for storing parsers
    /// </summary>
    internal class ParserList
    {
        #region static
        private static ParserList instance;

        private static Grammar grammarMsSQL;
        private static Parser parserMsSQL;

        private static Parser parserForFullProcess;

        /// <summary>
        /// Takes an object, so a non-GrammarType value simply returns; grammar types other than
        /// MsSQL are built but not stored.
        /// </summary>
        private static void InnerLoadGrammar(object obj)
        {
            if (!(obj is GrammarType))
            {
                return;
            }

            var type = (GrammarType)obj;
            var grammar = new Grammar(type, true);
            var parser = new Parser(new Tokenizer(grammar));

            switch (type)
            {
                case GrammarType.MsSQL:
                    grammarMsSQL = grammar;
                    parserMsSQL = parser;
                    break;
                default:
                    break;
            }
        }

        public static ParserList Instance
        {
            get
            {
                return instance ?? (instance = new ParserList());
            }
        }
        #endregion static

        public Parser GetParser()
        {
            if (parserMsSQL == null)
            {
                InnerLoadGrammar(GrammarType.MsSQL);
            }

            return parserMsSQL;
        }

        public IEnumerable<ParserError> Parse(string sql, StatementActionHandler statementActionHandler)
        {
            var parser = GetParser();
            parser.Mode = Parser.TokenMode.Full;
            parser.States = Parser.OptionStates.TemporalTables;
            // Every setting is reassigned on each call because the same parser object is reused by
            // every Parse call.
            parser.TokenAction = null;
            parser.StatementAction = statementActionHandler;
            parser.Run(sql, Tokenizer.DataSource.String);

            return parser.Errors;
        }

        public IEnumerable<ParserError> ParseFull(string sql, out NonterminalToken root)
        {
            // Called for its side effect: it ensures grammarMsSQL is loaded before the second
            // parser is built on it.
            GetParser();
            if (parserForFullProcess == null)
            {
                parserForFullProcess = new Parser(new Tokenizer(grammarMsSQL));
                parserForFullProcess.Mode = Parser.TokenMode.Full;
            }
            parserForFullProcess.Run(sql, Tokenizer.DataSource.String);
            root = parserForFullProcess.RootToken;

            return parserForFullProcess.Errors;
        }

        /// <summary>
        /// Clears every cached parser, including parserForFullProcess, so both are rebuilt on the
        /// next GetParser or ParseFull.
        /// </summary>
        internal static void UnloadGrammar()
        {
            grammarMsSQL = null;
            parserMsSQL = null;
            parserForFullProcess = null;
        }     
    }
}
