/*
 * Edits the parse tree so that statements end with semicolons. It inserts a missing semicolon
 * after each query or function statement, removes stray semicolons that begin a statement, and
 * gives IF...ELSE a semicolon list before ELSE and after its last token. Format dispatches on the
 * symbol index to one of three processors and ignores every other token. Each new semicolon is a
 * fresh TerminalToken with an empty Location and GarbageContainer, wrapped in a query,
 * function-statement or semicolon-list nonterminal before ParsedTreeHelper splices it in. These
 * are structural tree changes, not indent tags, so later passes see the inserted and removed
 * tokens.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
    /// <summary>
    /// MSSQL formatter: rule that provide Add semicolons rule implementation
    /// </summary>
    internal class SqlFormatterAddStatementTerminator : Base.Formatter
    {
        // constant variables
        private const string SEMICOLON_SYMBOL_NAME = ";";
        /// <summary>
        /// Names given to the synthesized Symbols; each must pair with the matching index constant
        /// below.
        /// </summary>
        private const string SEMICOLON_LIST_SYMBOL_NAME = "semicolon_list";
        private const string QUERY_SYMBOL_NAME = "query";
        private const string FUNCTION_STATEMENT_SYMBOL_NAME = "function_statement";

        /// <summary>
        /// Grammar symbol indexes compared with Symbol.Index.
        /// </summary>
        private const int COMMENT_LINE_SYMBOL_INDEX = 4;
        private const int COMMENT_START_SYMBOL_INDEX = 5;
        private const int SEMICOLON_SYMBOL_INDEX = 25;
        private const int ELSE_SYMBOL_INDEX = 665;
        private const int FUNCTION_STATEMENT_SYMBOL_INDEX = 2271;
        private const int FUNCTION_STATEMENT_LIST_SYMBOL_INDEX = 2272;
        private const int BEGIN_BLOCK_SYMBOL_INDEX = 2278;
        private const int TRY_BLOCK_SYMBOL_INDEX = 2279;
        private const int IF_ELSE_SYMBOL_INDEX = 2310;
        private const int QUERY_SYMBOL_INDEX = 2478;
        private const int START_QUERY_LIST_SYMBOL_INDEX = 2484;
        private const int QUERY_LIST_SYMBOL_INDEX = 2485;
        private const int SEMICOLON_LIST_SYMBOL_INDEX = 2572;
        
        /// <summary>
        /// Constructor that call base class constructor and set some local variables
        /// </summary>
        /// <param name="options">Formatting options to use</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterAddStatementTerminator(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Main format method of current formatter class. Applied tag is differ from token symbol.
        /// </summary>
        /// <param name="token">Token to be formatted</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, Base.FormattingContext formattingContext)
        {
            switch (token.Symbol.Index)
            {
                case START_QUERY_LIST_SYMBOL_INDEX:
                case QUERY_LIST_SYMBOL_INDEX:
                    // Query lists and function statement lists share one routine. The flag picks
                    // which statement symbol to collect and which list symbols are passed as
                    // ignored during the search.
                    ProcessQueryList(token, isFunction: false);
                    break;
                case FUNCTION_STATEMENT_LIST_SYMBOL_INDEX:
                    ProcessQueryList(token, isFunction: true);
                    break;
                case SEMICOLON_LIST_SYMBOL_INDEX:
                    ProcessSemicolonList(token);
                    break;
                case IF_ELSE_SYMBOL_INDEX:
                    ProcessIfElseStatement(token);
                    break;
            }
        }


        /// <summary>
        /// Process Query List
        /// </summary>
        /// <param name="token">query list token</param>
        /// <param name="isFunction"></param>
        private static void ProcessQueryList(Token token, bool isFunction)
        {
            int[] symbolIndexes = isFunction ? new[] {FUNCTION_STATEMENT_SYMBOL_INDEX} : new[] {QUERY_SYMBOL_INDEX};
            int[] ignoreSymbolsIndex = isFunction ? new[] {FUNCTION_STATEMENT_LIST_SYMBOL_INDEX} : new[] { START_QUERY_LIST_SYMBOL_INDEX, QUERY_LIST_SYMBOL_INDEX };
            var queries = token.AsNonterminal.FindTokens(symbolIndexes, ignoreSymbolsIndex, null);
            foreach (Token statement in queries)
            {
                var statementNonterminal = statement.AsNonterminal;
                // Empty statements have no first token to inspect, so they are skipped.
                if (statementNonterminal.Empty)
                    continue;

                // The inserted semicolon is wrapped in a nonterminal of the same statement kind,
                // so it becomes its own statement right after the current one.
                var symbol = isFunction
                    ? new Symbol(FUNCTION_STATEMENT_SYMBOL_INDEX, FUNCTION_STATEMENT_SYMBOL_NAME, SymbolType.Nonterminal)
                    : new Symbol(QUERY_SYMBOL_INDEX, QUERY_SYMBOL_NAME, SymbolType.Nonterminal);

                // A statement that begins with a semicolon is a stray empty statement. Its
                // preceding garbage is cleared except for line breaks, and the token is removed
                // while keeping that garbage, so the line layout survives. Statements starting
                // with a begin block or try block receive no trailing semicolon.
                switch (statementNonterminal.FirstTokenNonComment.Symbol.Index)
                {
                    case SEMICOLON_SYMBOL_INDEX:
                        statementNonterminal.FirstTokenNonComment.PrecedingGarbage.ClearExceptLineBreak();
                        ParsedTreeHelper.RemoveToken(statementNonterminal.FirstTokenNonComment, keepPrecedingGarbage: true);
                        continue;
                    case BEGIN_BLOCK_SYMBOL_INDEX:
                    case TRY_BLOCK_SYMBOL_INDEX:
                        continue;
                }

                //Check if all query list items are ended with semicolon
                if (statementNonterminal.RightmostTerminalNonComment.Symbol.Index != SEMICOLON_SYMBOL_INDEX)
                    InsertSemicolonAfterStatement(statementNonterminal, symbol);
            }
        }

        /// <summary>
        /// Process Semicolon list
        /// </summary>
        /// <param name="token">Semicolon list token</param>
        private static void ProcessSemicolonList(Token token)
        {
            // When the parent is itself a semicolon list, this token is a nested duplicate, and
            // only the outer list is processed.
            var parent = (Token)token.Parent;
            // Most probably, semicolon list has been processed, duplication parent and child
            if (parent.Symbol.Index == token.Symbol.Index)
                return;
            
            // Only before ELSE is the list rebuilt to hold one semicolon plus every comment found
            // inside it, so several semicolons collapse into one. If the list contained no
            // semicolon, a new one is created.
            var nextToken = token.NextNonComment();
            if (nextToken != null && nextToken.Symbol.Index == ELSE_SYMBOL_INDEX)
            {
                var semicolonTokenForDelete = token.AsNonterminal.FindToken(new[] { SEMICOLON_SYMBOL_INDEX }, null, null);
                semicolonTokenForDelete = semicolonTokenForDelete ?? new TerminalToken(new Symbol(SEMICOLON_SYMBOL_INDEX, SEMICOLON_SYMBOL_NAME, SymbolType.Terminal), SEMICOLON_SYMBOL_NAME, new Location(), new GarbageContainer());
                SimpleArray<Token> children = new SimpleArray<Token>();
                children.Add(semicolonTokenForDelete);
                AddAllCommentToSimpleArray(token, children);

                var semicolonList = new NonterminalToken(new Symbol(SEMICOLON_LIST_SYMBOL_INDEX, SEMICOLON_LIST_SYMBOL_NAME, SymbolType.Nonterminal), children, false);
                ParsedTreeHelper.ReplaceToken(token, semicolonList);
                var semicolon = token.Parent.FindToken(SEMICOLON_LIST_SYMBOL_INDEX);
            }
        }

        /// <summary>
        /// The recursive search collects both line and block comments, so they survive when the
        /// token that contains them is replaced or removed.
        /// </summary>
        private static void AddAllCommentToSimpleArray(Token token, SimpleArray<Token> tokens)
        {
            var comments = token.AsNonterminal.FindTokens(new[] { COMMENT_START_SYMBOL_INDEX, COMMENT_LINE_SYMBOL_INDEX }, null, null);
            foreach (var comment in comments)
            {
                tokens.Add(comment);
            }
        }
        /// <summary>
        /// Method for process If else tokens
        /// </summary>
        /// <param name="token">If else token</param>
        private static void ProcessIfElseStatement(Token token)
        {
            // Only a direct ELSE child counts. For "IF @a = 1 SELECT 1 ELSE SELECT 2", a semicolon
            // list is inserted before ELSE and another after the last token, giving "... SELECT 1;
            // ELSE SELECT 2;".
            Token elseToken = token.AsNonterminal.FindTokenNonRecursive(ELSE_SYMBOL_INDEX);
            if (elseToken == null)
                return;

            //create missing ;
            if (elseToken.PreviousNonComment().Symbol.Index != SEMICOLON_LIST_SYMBOL_INDEX && !elseToken.Previous.Text.EndsWith(SEMICOLON_SYMBOL_NAME))
                ParsedTreeHelper.InsertToken(elseToken, CreateSemicolonListToken());

            // Nothing is appended when the IF already ends in a semicolon list or its text already
            // ends with ";", so running the pass twice adds no duplicates.
            Token endOfIf = token.AsNonterminal.LastTokenNonComment;
            if (endOfIf != null && endOfIf.Symbol.Index != SEMICOLON_LIST_SYMBOL_INDEX && !endOfIf.Text.EndsWith(SEMICOLON_SYMBOL_NAME))
                ParsedTreeHelper.InsertToken(endOfIf, CreateSemicolonListToken(), insertAfter: true);
        }

        /// <summary>
        /// Each call builds new token objects, so no node is shared between two insertion points.
        /// </summary>
        private static NonterminalToken CreateSemicolonListToken()
        {
            var semicolonToken = new TerminalToken(new Symbol(SEMICOLON_SYMBOL_INDEX, SEMICOLON_SYMBOL_NAME, SymbolType.Terminal), SEMICOLON_SYMBOL_NAME, new Location(), new GarbageContainer());
            SimpleArray<Token> token = new SimpleArray<Token>();
            token.Add(semicolonToken);
            return new NonterminalToken(new Symbol(SEMICOLON_LIST_SYMBOL_INDEX, SEMICOLON_LIST_SYMBOL_NAME, SymbolType.Nonterminal), token);
        }

        /// <summary>
        /// Rebuilds the parent's children without the target but keeps the target's comments in its
        /// position.
        /// </summary>
        private static void RemoveToken(Token tokenForDelete)
        {
            var newChildren = new SimpleArray<Token>(tokenForDelete.Parent.Tokens.Length);

            for (var i = 0; i < tokenForDelete.Parent.Tokens.Length; i++)
            {
                var child = tokenForDelete.Parent.Tokens[i];
                if (child!= tokenForDelete)
                    newChildren.Add(child);
                else
                {
                    AddAllCommentToSimpleArray(child, newChildren);
                }
            }
            ParsedTreeHelper.ReplaceTokens((NonterminalToken)tokenForDelete.Parent, newChildren);
        }

        private static void InsertSemicolonAfterStatement(Token statement, Symbol querySymbol)
        {
            var semicolonToken = new TerminalToken(new Symbol(SEMICOLON_SYMBOL_INDEX, SEMICOLON_SYMBOL_NAME, SymbolType.Terminal), SEMICOLON_SYMBOL_NAME, new Location(), new GarbageContainer());
            SimpleArray<Token> querySymbols = new SimpleArray<Token>();
            querySymbols.Add(semicolonToken);
            // Passing true inserts the new statement after the current one, not before it.
            ParsedTreeHelper.InsertToken(statement, new NonterminalToken(querySymbol, querySymbols), true);
            var terminalToken = semicolonToken.PreviousTerminal;
            while (terminalToken != null && terminalToken.IsComment)
            {
                ParsedTreeHelper.RemoveToken(terminalToken, false);
                ParsedTreeHelper.InsertToken(semicolonToken, terminalToken, true);
                terminalToken = semicolonToken.PreviousTerminal;
            }
        }
    }
}
