/*
 * Indents chosen clause tokens of a query with symbol 2568, 2330, 2131 or 2713 by measuring them
 * in a formatted copy of that query. Format clones the token and formats the clone through a
 * separate FormattingRules built from copied options with SmartIndent off. It then gathers lists
 * of clause tokens from the original and the clone with the getter for the symbol. A
 * SamrtIndentPostIndentTask runs over the clone's tokens, and its AppliedIndents are written back
 * by index as whitespace before the original tokens. Parenthesized queries, cloning errors and
 * other symbols leave the tree unchanged.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    #region internal class SqlFormatterSmartIndent : Formatter

    /// <summary>
    /// Smart indent for view,select,update,delete
    /// </summary>
    internal class SqlFormatterSmartIndent : Formatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlFormatterSmartIndent" /> class.
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Logger instance</param>
        public SqlFormatterSmartIndent(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Performs formatting for the given token
        /// </summary>
        /// <param name="token">The token to format.</param>
        /// <param name="formattingContext">The formatting context.</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            List<Token> tokensFromList = null;
            List<Token> tokensToList = null;
            Token formattedToken = null;

            try
            {
                // Any exception while cloning or formatting the copy is logged with the token text
                // and message; formattedToken stays null, so the method ends without changes.
                formattedToken = GetClonedFormattedToken(token);
            }
            catch (Exception e)
            {
                SelsaRen.Common.Formatting.FormattingLogger.Instance.Error("Error in object cloning for token: {0} - ex: {1}",
                    token.TextWithGarbage, e.Message);
            }
            // Null also comes back for a query wrapped in parentheses or when the clone is not a
            // Token.
            if (formattedToken == null)
            {
                return;
            }
            // The symbol picks the getter, and the same getter runs on the original and on the
            // formatted clone, so both lists are gathered in the same order.
            switch (token.Symbol.Index)
            {
                case 2568:
                    tokensFromList = GetSelectQueryIdentifiers(token);
                    tokensToList = GetSelectQueryIdentifiers(formattedToken);
                    break;
                case 2330:
                    tokensFromList = GetInsertQueryIdentifiers(token);
                    tokensToList = GetInsertQueryIdentifiers(formattedToken);
                    break;
                case 2131:
                    tokensFromList = GetDeleteQueryIdentifiers(token);
                    tokensToList = GetDeleteQueryIdentifiers(formattedToken);
                    break;
                case 2713:
                    tokensFromList = GetUpdateQueryIdentifiers(token);
                    tokensToList = GetUpdateQueryIdentifiers(formattedToken);
                    break;
                // For other symbols both lists stay null and nothing is applied.
                default:
                    break;
            }
            // An empty original list, such as a query with none of the searched clauses, leaves
            // the query unchanged.
            if (tokensFromList != null && tokensFromList.Count > 0)
            {
                // The task receives only the clone and the clone's tokens; in this method the
                // original tree is changed only by the loop below.
                SamrtIndentPostIndentTask task = new SamrtIndentPostIndentTask(formattedToken, tokensToList);

                task.Execute(options);

                // Indents are paired with original tokens by index, so they are applied only when
                // the task returned exactly one indent per original token; any other count, or no
                // result, discards them all.
                if (task.AppliedIndents != null && task.AppliedIndents.Count == tokensFromList.Count)
                {
                    Token tokenToApply = null;
                    for (int i = 0; i < tokensFromList.Count; i++)
                    {
                        // A nonterminal takes the whitespace on its leftmost non-comment terminal,
                        // where its text begins.
                        if (tokensFromList[i].IsNonterminal)
                        {
                            tokenToApply = tokensFromList[i].AsNonterminal.LeftmostTerminalNonComment;
                        }
                        else
                        {
                            tokenToApply = tokensFromList[i];
                        }

                        // The indent is added as a new whitespace garbage item after any garbage
                        // already before the token, not in place of it.
                        tokenToApply.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(
                            GarbageType.Whitespace, task.AppliedIndents[i]));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the list of <c>Token</c> objects for the select query.
        /// </summary>
        /// <param name="token">Select query nonterminal.</param>
        /// <returns>List of <c>Token</c> objects for the select query.</returns>
        private List<Token> GetSelectQueryIdentifiers(Token token)
        {
            // Tokens are added in clause order: the first 2565 column of the select list, then the
            // 2674 table, then the expression after the 1591 token. A clause that is missing or
            // switched off by its option is skipped, so the list holds from zero to three entries.
            List<Token> list = new List<Token>();
            Token fromClause = token.AsNonterminal.FindToken(new[] { 2486 });
            Token selList = null;
            if (fromClause != null)
            {
                selList = fromClause.AsNonterminal.FindToken(new[] { 2566 });
            }
            if (fromClause != null)
            {
                if (selList != null)
                {
                    Token column = selList.AsNonterminal.FindToken(new[] { 2565 });
                    if (column != null)
                    {
                        list.Add(column);
                    }
                }
                if (options.QueriesPlaceFromOnNewLineEx)
                {
                    Token tableExp = fromClause.AsNonterminal.FindToken(new[] { 2253 });
                    if (tableExp != null)
                    {
                        Token from = tableExp.AsNonterminal.FindToken(new[] { 2674 });
                        if (from != null)
                        {
                            list.Add(from);
                        }
                    }
                }

                if (options.QueriesPlaceWhereOnNewLineEx)
                {
                    Token whereClause = fromClause.AsNonterminal.FindToken(new[] { 2730 });
                    if (whereClause != null)
                    {
                        Token where = whereClause.AsNonterminal.FindToken(new[] { 1591 });
                        if (where != null)
                        {
                            // The collected item is the first token after the 1591 token, not the
                            // 1591 token itself.
                            Token whereExp = where.NextNonComment();
                            if (whereExp != null)
                            {
                                list.Add(whereExp);
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the list of <c>Token</c> objects for the insert query.
        /// </summary>
        /// <param name="token">Insert query nonterminal.</param>
        /// <returns>List of <c>Token</c> objects for the insert query.</returns>
        private List<Token> GetInsertQueryIdentifiers(Token token)
        {
            // This collects up to three tokens: the 2328 and 2326 nodes when present, then, from
            // the 2332 node, either the token after its 1569 child or, without that child, the
            // 2332 node itself.
            List<Token> list = new List<Token>();
            Token tableExpression = token.AsNonterminal.FindToken(new[] { 2328 });
            if (tableExpression != null)
            {
                list.Add(tableExpression);
            }
            tableExpression = token.AsNonterminal.FindToken(new[] { 2326 });
            if (tableExpression != null)
            {
                list.Add(tableExpression);
            }
            tableExpression = token.AsNonterminal.FindToken(new[] { 2332 });
            if (tableExpression != null)
            {
                Token select = tableExpression.AsNonterminal.FindToken(new[] { 1569 });
                if (select != null)
                {
                    // When the 1569 child exists but nothing follows it, nothing is added for the
                    // 2332 node.
                    Token other = select.NextNonComment();
                    if (other != null)
                    {
                        list.Add(other);
                    }
                }
                else
                {
                    list.Add(tableExpression);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the list of <c>Token</c> objects for the delete query.
        /// </summary>
        /// <param name="token">Delete query nonterminal.</param>
        /// <returns>List of <c>Token</c> objects for the delete query.</returns>
        private List<Token> GetDeleteQueryIdentifiers(Token token)
        {
            // This collects the 2328 node and the token after the 1591 child of the 2709 node, in
            // that order, skipping each one that is absent.
            List<Token> list = new List<Token>();
            Token tableName = token.AsNonterminal.FindToken(new[] { 2328 });
            if (tableName != null)
            {
                list.Add(tableName);
            }
            Token whereClause = token.AsNonterminal.FindToken(new[] { 2709 });
            if (whereClause != null)
            {
                Token where = whereClause.AsNonterminal.FindToken(new[] { 1591 });
                if (where != null)
                {
                    Token whereExp = where.NextNonComment();
                    if (whereExp != null)
                    {
                        list.Add(whereExp);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the list of <c>Token</c> objects for the update query.
        /// </summary>
        /// <param name="token">Update query nonterminal.</param>
        /// <returns>List of <c>Token</c> objects for the update query.</returns>
        private List<Token> GetUpdateQueryIdentifiers(Token token)
        {
            // This collects up to four tokens in order: 2328, 2712, and then the tokens right
            // after the 775 and 1591 children, both searched inside the 2709 node.
            List<Token> list = new List<Token>();
            Token tableName = token.AsNonterminal.FindToken(new[] { 2328 });
            if (tableName != null)
            {
                list.Add(tableName);
            }
            Token updateSetList = token.AsNonterminal.FindToken(new[] { 2712 });
            if (updateSetList != null)
            {
                list.Add(updateSetList);
            }
            Token whereClause = token.AsNonterminal.FindToken(new[] { 2709 });
            if (whereClause != null)
            {
                Token set = whereClause.AsNonterminal.FindToken(new[] { 775 });
                if (set != null)
                {
                    Token other = set.NextNonComment();
                    if (other != null)
                    {
                        list.Add(other);
                    }
                }
                Token where = whereClause.AsNonterminal.FindToken(new[] { 1591 });
                if (where != null)
                {
                    Token other = where.NextNonComment();
                    if (other != null)
                    {
                        list.Add(other);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a copy of the query formatted by a separate rule set, or null when the query is
        /// enclosed in parentheses or the clone is not a Token.
        /// </summary>
        private Token GetClonedFormattedToken(Token token)
        {
            // A query whose first and last non-comment terminals are '(' and ')' is not measured
            // here.
            if (token.AsNonterminal.LeftmostTerminalNonComment.Text.Equals("(")
                && token.AsNonterminal.RightmostTerminalNonComment.Text.Equals(")"))
            {
                return null;
            }

            // A separate FormattingRules and options object are built, so formatting the copy
            // leaves the caller's rules and options as they are.
            FormattingRules formattingRules = new FormattingRules();
            FormattingOptions copyOptions = new FormattingOptions();

            copyOptions.CopySettings(options);
            // After the settings are copied, only SmartIndent is changed, and it is switched off
            // for this pass.
            copyOptions.SmartIndent = false;

            formattingRules.InitializeFormatters2(copyOptions);

            // Formatting runs on the clone, so the original keeps its layout and receives only the
            // whitespace added in Format.
            Token tokenCopy = token.Clone() as Token;
            if (tokenCopy != null)
            {
                formattingRules.Format(tokenCopy, false, true);
            }

            return tokenCopy;
        }
    }

    #endregion
}
