/*
 * Holds the MS SQL and expression grammars and their parsers in static fields, loading each on
 * first request, and runs MS SQL parses over them. Parse checks a string and turns parser errors
 * into a ParserException. ParseWithComments instead runs statement by statement: it passes each
 * parsed statement root to a DependenciesFinder and each comment to its technical comments, while
 * progress and stop requests go through progressInfo. Both paths reconfigure the same shared MS
 * SQL parser, so each sets mode, states and token handler before running.
 */
using SelsaRen.Common.Dependency.Helpers;
using SelsaRen.Common.Dependency.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Grammars for different parsers.
    /// </summary>
    internal class ParserList
    {
        /// <summary>
        /// These fields are static, so all instances, including the one from Instance, share the
        /// loaded grammars and parsers.
        /// </summary>
        private static Grammar grammarExpression;
        private static Grammar grammarMsSql;
        private static ParserList instance;
        private static Parser parserExpression;
        private static Parser parserMsSql;

        /// <summary>
        /// Information about progress.
        /// </summary>
        internal static IProgressInfo progressInfo;
        /// <summary>
        /// Set by ParseWithComments before the run; the token and statement handlers read it during
        /// that run.
        /// </summary>
        private DependenciesFinder dependenciesFinder;

        /// <summary>
        /// Get current instance of ParserList.
        /// </summary>
        public static ParserList Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ParserList();
                }
                return instance;
            }
        }

        /// <summary>
        /// Return Expression Parser.
        /// </summary>
        public Parser GetExpressionParser()
        {
            // The first call loads the grammar and then sets up the symbol, rule and
            // expression-tree tables from it. Later calls return the cached parser without
            // repeating that setup.
            if (parserExpression == null)
            {
                if (progressInfo != null)
                {
                    progressInfo.SetText(Resources.LOAD_EXPRESSION_GRAMMAR);
                }
                InnerLoadGrammar(GrammarType.ExpressionGrammar);
                if (parserExpression == null)
                {
                    throw new InvalidOperationException(Resources.LOADING_EXPRESSION_GRAMMAR_FAILED);
                }
                parserExpression.Mode = Parser.TokenMode.TokensOnly;
                parserExpression.States = Parser.OptionStates.None;
                SymbolIds.Initialize(grammarExpression);
                RuleIds.Initialize(grammarExpression);
                ExpressionTreeHelper.InitializeActions();
            }
            return parserExpression;
        }

        /// <summary>
        /// Return MsSql Parser.
        /// </summary>
        public Parser GetParser()
        {
            // Loaded lazily, and loaded again after UnloadGrammar has cleared it.
            if (parserMsSql == null)
            {
                if (progressInfo != null)
                {
                    progressInfo.SetText("Load grammar...");
                }
                InnerLoadGrammar(GrammarType.MsSql);
            }
            return parserMsSql;
        }

        /// <summary>
        /// Parse sql string.
        /// </summary>
        /// <param name="sql">Sql string for parsing</param>
        /// <returns>Parse tree</returns>
        public NonterminalToken Parse(string sql)
        {
            IList<ParserError> errors;
            NonterminalToken tree;

            try
            {
                tree = Parse(sql, out errors);
            }
            catch (ParserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ParserException("Internal error on parse", ex);
            }

            // Errors collected during a run do not throw on their own; here they are joined one
            // per line into a single exception.
            if (errors.Count > 0)
            {
                throw new ParserException(string.Join("\r\n", errors));
            }

            return tree;
        }

        /// <summary>
        /// Get parser with comments.
        /// </summary>
        /// <param name="sql">Current sql</param>
        /// <param name="inDependenciesFinder">Dependencies finder</param>
        /// <returns>Parser with comments</returns>
        public Parser ParseWithComments(string sql, DependenciesFinder inDependenciesFinder)
        {
            try
            {
                var parser = GetParser();

                // The finder must be stored before Run, because the handlers hooked below call it
                // while parsing.
                dependenciesFinder = inDependenciesFinder;
                parser.Mode = Parser.TokenMode.TokensAndComments;
                // Comments reach the technical comments through the token handler.
                parser.States = Parser.OptionStates.SplitByStatement;
                parser.TokenAction = TokenActionHandler;
                parser.StatementAction = StatementActionHandler;
                parser.ProgressInfoAction = OnProgressInfoActionHandler;
                parser.Run(sql, Tokenizer.DataSource.String);
                return parser;
            }
            catch (ParserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ParsingException("Internal parser error.", ex);
            }
        }

        internal NonterminalToken Parse(string sql, out IList<ParserError> errors)
        {
            var parser = GetParser();
            // The parser is shared with ParseWithComments, so the comment mode, statement
            // splitting and token handler left over from such a run are reset here.
            parser.Mode = Parser.TokenMode.TokensOnly;
            parser.TokenAction = null;
            parser.States = Parser.OptionStates.None;
            parser.Run(sql, Tokenizer.DataSource.String);
            // Copied into a new list, so the caller's errors are detached from the parser's own
            // collection.
            errors = new List<ParserError>(parser.Errors);
            return parser.RootToken;
        }

        /// <summary>
        /// Only the MS SQL grammar is dropped; the expression grammar stays loaded.
        /// </summary>
        internal static void UnloadGrammar()
        {
            grammarMsSql = null;
            parserMsSql = null;
        }

        internal bool ValidSql(string s)
        {
            // Called for its side effect: it makes sure grammarMsSql is loaded before the
            // tokenizer uses it.
            GetParser();
            using (var tokenizer = new Tokenizer(grammarMsSql))
            {
                tokenizer.Initialize(s, Tokenizer.DataSource.String);
                Symbol symbol;
                // Only tokens are read and no grammar rules are applied. The string counts as
                // valid when the end symbol is reached before any error symbol.
                do
                {
                    symbol = tokenizer.ReadToken();
                    if (ReferenceEquals(symbol, grammarMsSql.EndSymbol))
                    {
                        return true;
                    }
                } while (!ReferenceEquals(symbol, grammarMsSql.ErrorSymbol));
                return false;
            }
        }

        private static void InnerLoadGrammar(object obj)
        {
            // Anything other than a GrammarType loads nothing, and the parser fields stay as they
            // were.
            if (!(obj is GrammarType type))
            {
                return;
            }
            var grammarType = type;
            var grammar = new Grammar(grammarType, true);
            var parser = new Parser(new Tokenizer(grammar));
            switch (grammarType)
            {
                case GrammarType.MsSql:
                    grammarMsSql = grammar;
                    parserMsSql = parser;
                    break;
                case GrammarType.ExpressionGrammar:
                    grammarExpression = grammar;
                    parserExpression = parser;
                    break;
            }
        }

        private static void OnProgressInfoActionHandler(long progress)
        {
            if (progressInfo == null)
            {
                return;
            }
            // The long progress value is narrowed to int for SetTo.
            progressInfo.SetTo((int)progress);
        }

        private void StatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement)
        {
            // A null statement root is skipped, so the finder only receives parsed statements.
            if (statementRoot == null)
            {
                return;
            }

            dependenciesFinder.FindDependency(statementRoot);

            if (progressInfo != null)
            {
                // After each statement the stop flag is copied from progressInfo to the parser, so
                // a stop request reaches the parser once per statement.
                GetParser().IsStopRequired = progressInfo.StopNeeded;
            }
        }

        private void TokenActionHandler(ParserState action, Location location, Symbol tokenSymbol, string tokenText)
        {
            // Only comments are forwarded, and only when technical comments are being collected.
            if(dependenciesFinder.TechnicalComments != null && (action == ParserState.CommentLineRead || action == ParserState.CommentBlockRead))
                dependenciesFinder.TechnicalComments.AddComments(tokenText, location);
        }
    }
}
