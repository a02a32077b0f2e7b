/*
 * Makes sure statements end with a semicolon by inserting semicolon nodes into the parse tree.
 * Format dispatches on the node's symbol: query lists, function body items, semicolon lists and IF
 * statements each go to their own routine, and any other symbol is left alone. Each inserted
 * semicolon is a new TerminalToken with an empty Location and GarbageContainer, wrapped in a new
 * nonterminal. Every change to the tree goes through ParsedTreeHelper. When the tree is rebuilt or
 * a semicolon is appended, comments are carried along or moved behind the semicolon, so none are
 * dropped.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	/// <summary>
	/// Formatter for insert semicolon after statement.
	/// </summary>
	internal class SqlFormatterAddStatementTerminator : Formatter
	{
		#region Constants

		/// <summary>
		/// Used as both the symbol name and the token text of every semicolon this class creates.
		/// </summary>
		private const string SEMICOLON_SYMBOL_NAME = ";";

		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterAddStatementTerminator"/> class.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="logger">The logger.</param>
		public SqlFormatterAddStatementTerminator(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
        {
        }

		#endregion
		#region Public methods

		/// <summary>
		/// Format - add semicolon after statement.
		/// </summary>
		/// <param name="token">The token - statement.</param>
		/// <param name="formattingContext">The formatting context.</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			switch (token.Symbol.Index)
			{
				case (int)NonTerminal.query:
				case (int)NonTerminal.if_statement_body_query:
					ProcessQueryList(token, false);
					break;
				case (int)NonTerminal.function_statement_body_item:
					ProcessQueryList(token, true);
					break;
				case (int)NonTerminal.semicolon_list:
					ProcessSemicolonList(token);
					break;
				case (int)NonTerminal.if_statement:
					ProcessIfElseStatement(token);
					break;
			}
		}

		#endregion
		#region Private methods

		/// <summary>
		/// Process "If ... Else" statement
		/// </summary>
		/// <param name="token">Token for process</param>
		private static void ProcessIfElseStatement(Token token)
		{
			// An IF without ELSE only needs the trailing semicolon handled by the outer query
			// processing, so it returns here.
			var elseToken = token.AsNonterminal.FindTokenNonRecursive((int)Terminal.Else);
			if (elseToken == null)
			{
				return;
			}
			// This checks both the previous non-comment node's symbol and the previous token's
			// text. A semicolon already present in either form prevents a second one. The false
			// flag puts the new list before ELSE, while the true flag used below appends after the
			// last token.
			if ((elseToken.PreviousNonComment().Symbol.Index != (int)NonTerminal.semicolon_list) && !elseToken.Previous.Text.EndsWith(";"))
			{
				ParsedTreeHelper.InsertToken(elseToken, CreateSemicolonListToken(), false);
			}
			// Example: for IF @a = 1 SELECT 1 ELSE SELECT 2, one semicolon list goes after SELECT
			// 1 and another after SELECT 2, unless either one already ends with ";".
			var ifElseLastToken = token.AsNonterminal.LastTokenNonComment;
			if (ifElseLastToken != null && ifElseLastToken.Symbol.Index != (int)NonTerminal.semicolon_list &&
				!ifElseLastToken.Text.EndsWith(";"))
			{
				ParsedTreeHelper.InsertToken(ifElseLastToken, CreateSemicolonListToken(), true);
			}
		}

		/// <summary>
		/// Process semicolon list
		/// </summary>
		/// <param name="token">Token to process</param>
		private static void ProcessSemicolonList(Token token)
		{
			// A semicolon_list whose parent is also a semicolon_list is skipped, so only the
			// outermost list in a nested chain is processed.
			if (token.Parent.Symbol.Index == token.Symbol.Index)
			{
				return;
			}
			Token tokenAfter = token.NextNonComment();

			// The list is rebuilt only when ELSE follows it. It is replaced by a new
			// semicolon_list made of one semicolon and then every comment from the old list. A run
			// such as ";;" before ELSE therefore shrinks to one semicolon while its comments are
			// kept.
			if (tokenAfter != null && tokenAfter.Symbol.Index == (int)Terminal.Else)
			{
				Token semicolonToken = token.AsNonterminal.FindToken(new[] { (int)Terminal.Semicolon }, null, null);
				if (semicolonToken == null)
				{
					// If the list holds no semicolon token, a new one is created so the rebuilt
					// list still ends the statement.
					semicolonToken = new TerminalToken(new SelsaRen.Common.GrammarParser.Symbol((int)Terminal.Semicolon, SEMICOLON_SYMBOL_NAME, SymbolType.Terminal), SEMICOLON_SYMBOL_NAME, new Location(), new GarbageContainer());
				}
				SimpleArray<Token> semicolonTokens = new SimpleArray<Token>();
				semicolonTokens.Add(semicolonToken);
				AddAllCommentToSimpleArray(token, semicolonTokens);
				ParsedTreeHelper.ReplaceToken(token, new NonterminalToken(new SelsaRen.Common.GrammarParser.Symbol((int)NonTerminal.semicolon_list, nameof(NonTerminal.semicolon_list), SymbolType.Nonterminal), semicolonTokens));

				token.Parent.FindToken((int)NonTerminal.semicolon_list);
			}
		}

		/// <summary>
		/// Process Query list
		/// </summary>
		/// <param name="token">token for processing</param>
		/// <param name="isFunction">is token function. If it's true function is processed, else function isn't process</param>
		private static void ProcessQueryList(Token token, bool isFunction)
		{
			// Collects the candidate statement nodes with FindTokens. Function mode uses the
			// function_statement_body symbol sets, and other modes use the if_statement_body and
			// query sets.
			List<Token> queries = isFunction?token.AsNonterminal.FindTokens(new[] { (int)NonTerminal.function_statement_body }, new[] { (int)NonTerminal.function_statement_body_item }, null):token.AsNonterminal.FindTokens(new[] { (int)NonTerminal.if_statement_body }, new[] { (int)NonTerminal.query, (int)NonTerminal.if_statement_body_query }, null);
			NonterminalToken queryToken;
			foreach (Token t in queries)
			{
				queryToken = t.AsNonterminal;
				// An empty node has nothing to terminate.
				if (queryToken.Empty)
				{
					continue;
				}
				// This is the symbol given to the wrapper node that InsertSemicolonAfterStatement
				// builds around the new semicolon.
				SelsaRen.Common.GrammarParser.Symbol symbolForComparing = isFunction? new SelsaRen.Common.GrammarParser.Symbol((int)NonTerminal.function_statement_body, "function_statement", SymbolType.Nonterminal):new SelsaRen.Common.GrammarParser.Symbol((int)NonTerminal.if_statement_body, "query", SymbolType.Nonterminal);
				switch (queryToken.FirstTokenNonComment.Symbol.Index)
				{
					// For a node that starts with a semicolon, the semicolon is removed instead of
					// a new one being added. Its preceding garbage is cut down to line breaks
					// first, so the line layout survives the removal.
					case (int)Terminal.Semicolon:
					queryToken.FirstTokenNonComment.PrecedingGarbage.ClearExceptLineBreak();
						ParsedTreeHelper.RemoveToken(queryToken.FirstTokenNonComment, true);
						continue;
					case (int)NonTerminal.if_statement_body_item:
					case (int)NonTerminal.function_statement_body_item_list:
						continue;
				}
				// A semicolon is added only when the node's last non-comment terminal is not
				// already ";".
				if (queryToken.RightmostTerminalNonComment.Symbol.Index != (int)Terminal.Semicolon)
				{
					InsertSemicolonAfterStatement(queryToken, symbolForComparing);
				}
			}
		}

        /// <summary>
        /// Insert semicolon after statement.
        /// </summary>
        /// <param name="queryToken">Token where to insert semicolon after this</param>
		/// <param name="querySymbol">Symbol after what semicolon list wii be add</param>
		private static void InsertSemicolonAfterStatement(NonterminalToken queryToken, SelsaRen.Common.GrammarParser.Symbol querySymbol)
		{
			TerminalToken semicolonToken = new TerminalToken(new SelsaRen.Common.GrammarParser.Symbol((int)Terminal.Semicolon, SEMICOLON_SYMBOL_NAME, SymbolType.Terminal), SEMICOLON_SYMBOL_NAME, new Location(), new GarbageContainer());
			SimpleArray<Token> semicolonList = new SimpleArray<Token>();
			semicolonList.Add(semicolonToken);
			
			// The true flag places the new wrapper immediately after queryToken.
			ParsedTreeHelper.InsertToken(queryToken,new NonterminalToken(querySymbol, semicolonList), true);

			TerminalToken precedingTerminal = semicolonToken.PreviousTerminal;
			while (precedingTerminal != null && precedingTerminal.IsComment)
			{
				ParsedTreeHelper.RemoveToken(precedingTerminal, false);
				ParsedTreeHelper.InsertToken(semicolonToken, precedingTerminal, true);
				precedingTerminal = semicolonToken.PreviousTerminal;
			}
		}

		/// <summary>
		/// Returns a new semicolon_list holding one new semicolon, so each insertion point gets its
		/// own node.
		/// </summary>
		private static NonterminalToken CreateSemicolonListToken()
		{
			Token semicolonToken = new TerminalToken(new SelsaRen.Common.GrammarParser.Symbol((int)Terminal.Semicolon, SEMICOLON_SYMBOL_NAME, SymbolType.Terminal), SEMICOLON_SYMBOL_NAME, new Location(), new GarbageContainer());
			SimpleArray<Token> semicolonTokens = new SimpleArray<Token>();
			semicolonTokens.Add(semicolonToken);
			
			return new NonterminalToken(new SelsaRen.Common.GrammarParser.Symbol((int)NonTerminal.semicolon_list, nameof(NonTerminal.semicolon_list), SymbolType.Nonterminal), semicolonTokens);	
		}

		/// <summary>
		/// Remove token from nonterminal list collection
		/// </summary>
		/// <param name="tokenForDelete">token for removing from the parent token list</param>
		private static void RemoveToken(Token tokenForDelete)
		{
			SimpleArray<Token> tokens = new SimpleArray<Token>(tokenForDelete.Parent.Tokens.Length);
			for (int i = 0; i < tokenForDelete.Parent.Tokens.Length; i++)
			{
				var token = tokenForDelete.Parent.Tokens[i];
				if (token == tokenForDelete)
				{
					AddAllCommentToSimpleArray(token,tokens);
				}
				else
				{
					tokens.Add(token);
				}
			}
			ParsedTreeHelper.ReplaceTokens(tokenForDelete.Parent, tokens);
		}

		/// <summary>
		/// Add all comment from a token to a new token list without deleting
		/// </summary>
		/// <param name="token">Token from which comment need to distribute</param>
		/// <param name="tokens">collection where all comments are inserted</param>
		private static void AddAllCommentToSimpleArray(Token token, SimpleArray<Token> tokens)
		{
			// Appends every single-line and multi-line comment found under the token, in the order
			// FindTokens returns them. The source token is left as it is.
			foreach (Token tokenComment in token.AsNonterminal.FindTokens(new[] { (int)Terminal.SingleLineComment, (int)Terminal.MultiLineComment }, null, null))
			{
				tokens.Add(tokenComment);
			}
		}

		#endregion
	}
}
