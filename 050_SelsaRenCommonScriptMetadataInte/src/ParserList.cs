/*
 * Builds and caches one MS SQL grammar and two parsers in static fields, so every caller shares
 * them. GetParser loads the grammar and the shared parser on first use through InnerLoadGrammar.
 * Parse resets that parser's settings on each call before running it. ParseFull relies on
 * GetParser having loaded the grammar, then builds its own separate parser from it. UnloadGrammar
 * clears all three fields, and the next call rebuilds them.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    internal class ParserList
    {
        #region internal fields

        /// <summary>
        /// Created lazily by Instance; all parser state is static, so this object holds none
        /// itself.
        /// </summary>
        private static ParserList instance;

        #endregion

        #region common fields

        private static Grammar grammarMsSQL;
        private static Parser parserMsSQL;

        #endregion

        #region private field

        private static Parser parserForFullProcess;

        #endregion

        #region private methods

        /// <summary>
        /// Takes an object so any value can be passed; anything that is not a GrammarType returns
        /// without loading. Only the MsSql grammar and parser are kept; for other types they are
        /// built and then dropped.
        /// </summary>
        private static void InnerLoadGrammar(object obj)
        {
            if (!(obj is GrammarType))
            {
                return;
            }

            GrammarType type = (GrammarType)obj;
            Grammar innerGrammar = new SelsaRen.Common.GrammarParser.Grammar(type, true);
            Parser innerParser = new SelsaRen.Common.GrammarParser.Parser(new Tokenizer(innerGrammar));

            if (type == GrammarType.MsSql)
            {
                grammarMsSQL = innerGrammar;
                parserMsSQL = innerParser;
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Getting ParserList from singleton design pattern
        /// </summary>
        public static ParserList Instance
        {
            // The first access creates the instance, and later accesses return the same one.
            get { return instance ?? (instance = new ParserList()); }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Getting MS SQL Parser
        /// </summary>
        /// <returns>Return Parser with MS SQL Server 2008 grammar</returns>
        public Parser GetParser()
        {
            // Null at startup and after UnloadGrammar, so the first call after either loads the
            // grammar.
            if (parserMsSQL == null)
            {
                InnerLoadGrammar(GrammarType.MsSql);
            }

            return parserMsSQL;
        }

        /// <summary>
        /// Parser with statement handler
        /// </summary>
        /// <param name="sql">T-SQL string</param>
        /// <param name="statementActionHandler">Statement action handler</param>
        /// <returns>List of Parsed Error</returns>
        public IEnumerable<ParserError> Parse(string sql, StatementActionHandler statementActionHandler)
        {
            Parser innerParser = GetParser();
            // Every setting is assigned on each call because the parser is shared; clearing
            // TokenAction drops any token handler left by an earlier caller.
            innerParser.Mode = Parser.TokenMode.TokensAndCommentsAndGarbages;
            innerParser.States = Parser.OptionStates.None;
            innerParser.TokenAction = null;
            innerParser.StatementAction = statementActionHandler;

            innerParser.Run(sql, Tokenizer.DataSource.String);

            return innerParser.Errors;
        }

        /// <summary>
        /// Getting all of statement
        /// </summary>
        /// <param name="sql">T-SQL string</param>
        /// <param name="root">RootToken of parsed tree for full process</param>
        /// <returns>List of Parsed Error</returns>
        public IEnumerable<ParserError> ParseFull(string sql, out NonterminalToken root)
        {
            // Load grammar and parser
            this.GetParser();

            // grammarMsSQL was filled by the GetParser call above. This parser is separate from
            // parserMsSQL, so only Mode is set, once, when it is created.
            if (parserForFullProcess == null)
            {
                parserForFullProcess = new SelsaRen.Common.GrammarParser.Parser(new Tokenizer(grammarMsSQL));
                parserForFullProcess.Mode = Parser.TokenMode.TokensAndCommentsAndGarbages;
            }

            parserForFullProcess.Run(sql, Tokenizer.DataSource.String);
            root = parserForFullProcess.RootToken;
            return parserForFullProcess.Errors;
        }

        /// <summary>
        /// Unload grammar
        /// </summary>
        internal static void UnloadGrammar()
        {
            // The singleton instance survives; GetParser and ParseFull rebuild these fields on
            // their next call.
            grammarMsSQL = null;
            parserMsSQL = null;
            parserForFullProcess = null;
        }

        #endregion
    }
}
