/*
 * Computes smart indents for SELECT, INSERT, DELETE and UPDATE statements. A clone of the
 * statement is formatted with SmartIndent switched off, and the resulting indents are copied back
 * as whitespace before key tokens of the original. Format builds the clone, collects two lists of
 * anchor tokens, one from the original and one from the clone, with the same per-statement method,
 * and runs the indent task over the clone's list. Whitespace is written only when the task yields
 * exactly one indent per original anchor, pairing them by index, so both lists must be built in
 * the same order.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    internal class SqlFormatterSmartIndent : Formatter
    {
        public SqlFormatterSmartIndent(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            List<Token> formattedIdentifiers = null;
            List<Token> sourceIdentifiers = null;

            Token formattedToken = null;
            try
            {
                // Cloning or formatting the clone can throw; the error is logged with the token
                // text, and the null result makes the method return without changes.
                formattedToken = GetClonedFormattedToken(token);
            }
            catch (System.Exception ex)
            {
                FormattingLogger.Instance.Error("Error in object cloning for token: {0} - ex: {1}", token.TextWithGarbage, ex.Message);
            }

            if (formattedToken == null)
            {
                return;
            }

            // Any other statement kind leaves both lists null, so nothing is changed.
            switch (token.Symbol.Index)
            {
                case SqlGrammarConstants.StSelectStatement:
                    formattedIdentifiers = GetSelectQueryIdentifiers(token);
                    sourceIdentifiers = GetSelectQueryIdentifiers(formattedToken);

                    break;
                case SqlGrammarConstants.StInsertStatement:
                    formattedIdentifiers = GetInsertQueryIdentifiers(token);
                    sourceIdentifiers = GetInsertQueryIdentifiers(formattedToken);

                    break;
                case SqlGrammarConstants.StDeleteStatementSearched:
                    formattedIdentifiers = GetDeleteQueryIdentifiers(token);
                    sourceIdentifiers = GetDeleteQueryIdentifiers(formattedToken);

                    break;
                case SqlGrammarConstants.StUpdateStatementSearched:
                    formattedIdentifiers = GetUpdateQueryIdentifiers(token);
                    sourceIdentifiers = GetUpdateQueryIdentifiers(formattedToken);
                    
                    break;
            }

            if (formattedIdentifiers != null && formattedIdentifiers.Count > 0)
            {
                var indentTask = new SamrtIndentPostIndentTask(formattedToken, sourceIdentifiers);
                indentTask.Execute(m_options);

                // If the count of applied indents differs from the number of anchors, the
                // write-back is skipped entirely rather than pairing partial results.
                if (indentTask.AppliedIndents != null && indentTask.AppliedIndents.Count == formattedIdentifiers.Count)
                {
                    Token tokenToProcess = null;
                    for (int i = 0; i < formattedIdentifiers.Count; i++)
                    {
                        // For a nonterminal anchor the whitespace goes before its leftmost
                        // non-comment terminal; a terminal anchor takes it directly.
                        if (formattedIdentifiers[i].IsNonterminal)
                        {
                            tokenToProcess = formattedIdentifiers[i].AsNonterminal.LeftmostTerminalNonComment;
                        }
                        else
                        {
                            tokenToProcess = formattedIdentifiers[i];
                        }

                        // The whitespace is appended to the token's existing preceding garbage,
                        // not substituted for it.
                        tokenToProcess.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.WhiteSpace, indentTask.AppliedIndents[i]));
                    }
                }
            }
        }

        /// <summary>
        /// The clone is formatted with a fresh rule set whose options copy the current ones except
        /// that SmartIndent is off, so only the clone is reformatted. The empty-query check
        /// compares only the first and last non-comment terminals, so any statement that starts
        /// with "(" and ends with ")" is skipped as well.
        /// </summary>
        private Token GetClonedFormattedToken(Token token)
        {
            //When "(" is followed by following ")", without space in between it is detected as empty SELECT query. 
            //Skip the cloning for this cases.
            if (token.AsNonterminal.LeftmostTerminalNonComment.Text.Equals("(") && token.AsNonterminal.RightmostTerminalNonComment.Text.Equals(")"))
            {
                return null;
            }

            var rules = new FormattingRules();
            var options = new FormattingOptions();
            options.CopySettings(m_options);
            options.SmartIndent = false;

            rules.InitializeFormatters2(options);

            var formattedToken = token.Clone() as Token;
            if (formattedToken != null)
            {
                rules.Format(formattedToken, false, true);
            }

            return formattedToken;
        }

        /// <summary>
        /// Anchors are the first Identifier and the token after the first WHERE under the symbol
        /// 2709 token; each one that is missing is left out, so the list may hold zero, one or two
        /// tokens.
        /// </summary>
        private List<Token> GetDeleteQueryIdentifiers(Token token)
        {
            var identifiersTokens = new List<Token>();
            var tokenIdentifier = token.AsNonterminal.FindToken(SqlGrammarConstants.Identifier);
            if (tokenIdentifier != null)
            {
                identifiersTokens.Add(tokenIdentifier);
            }

            tokenIdentifier = token.AsNonterminal.FindToken(2709);
            var tokenTableName = tokenIdentifier?.AsNonterminal.FindToken(SqlGrammarConstants.WHERE)?.NextNonComment();
            if (tokenTableName != null)
            {
                identifiersTokens.Add(tokenTableName);
            }

            return identifiersTokens;
        }

        /// <summary>
        /// Anchors are the first Identifier, the Insertcolumnsandsource token, and for
        /// InsertStatementValue either the token after its symbol 1569 child or, when that child is
        /// absent, the value token itself.
        /// </summary>
        private List<Token> GetInsertQueryIdentifiers(Token token)
        {
            var identifiersTokens = new List<Token>();
            var tokenIdentifier = token.AsNonterminal.FindToken(SqlGrammarConstants.Identifier);
            if (tokenIdentifier != null)
            {
                identifiersTokens.Add(tokenIdentifier);
            }

            tokenIdentifier = token.AsNonterminal.FindToken(SqlGrammarConstants.Insertcolumnsandsource);
            if (tokenIdentifier != null)
            {
                identifiersTokens.Add(tokenIdentifier);
            }

            tokenIdentifier = token.AsNonterminal.FindToken(SqlGrammarConstants.InsertStatementValue);
            if (tokenIdentifier != null)
            {
                var tokenTable = tokenIdentifier.AsNonterminal.FindToken(1569);

                if (tokenTable != null)
                {
                    var tableName = tokenTable.NextNonComment();
                    if (tableName != null)
                    {
                        identifiersTokens.Add(tableName);
                    }
                }
                else
                {
                    identifiersTokens.Add(tokenIdentifier);
                }
            }

            return identifiersTokens;
        }

        /// <summary>
        /// Without a BaseTable the list stays empty and Format changes nothing. Otherwise the first
        /// SelectColumnAs of the select list is always considered. The first symbol 2674 token of
        /// FROM is added only when QueriesPlaceFromOnNewLineEx is set. The token after WHERE is
        /// added only when QueriesPlaceWhereOnNewLineEx is set.
        /// </summary>
        private List<Token> GetSelectQueryIdentifiers(Token token)
        {
            var identifiersTokens = new List<Token>();

            var tokenQueryExpression = token.AsNonterminal.FindToken(SqlGrammarConstants.BaseTable);
            if (tokenQueryExpression != null)
            {
                var tokenSelectList = tokenQueryExpression.AsNonterminal.FindToken(SqlGrammarConstants.SElectList)?.AsNonterminal.FindToken(SqlGrammarConstants.SelectColumnAs);
                if (tokenSelectList != null)
                {
                    identifiersTokens.Add(tokenSelectList);
                }

                if (m_options.QueriesPlaceFromOnNewLineEx)
                {
                    var tokenFrom = tokenQueryExpression.AsNonterminal.FindToken(SqlGrammarConstants.FromSearchClause);
                    if (tokenFrom != null)
                    {
                        var fromRowSetToken = tokenFrom.AsNonterminal.FindToken(2674);
                        if (fromRowSetToken != null)
                        {
                            identifiersTokens.Add(fromRowSetToken);
                        }
                    }
                }

                if (m_options.QueriesPlaceWhereOnNewLineEx)
                {
                    var tokenWhere = tokenQueryExpression.AsNonterminal.FindToken(SqlGrammarConstants.WhereSearchClause)?.AsNonterminal.FindToken(SqlGrammarConstants.WHERE);
                    
                    var tokenWhereArgument = tokenWhere?.NextNonComment();
                    if (tokenWhereArgument != null)
                    {
                        identifiersTokens.Add(tokenWhereArgument);
                    }
                }
            }

            return identifiersTokens;
        }

        /// <summary>
        /// Anchors, in order, are the first Identifier, the set clause list, the token after FROM
        /// and the token after WHERE, the last two both searched inside the symbol 2709 token; each
        /// missing anchor is simply left out.
        /// </summary>
        private List<Token> GetUpdateQueryIdentifiers(Token token)
        {
            var identifiersTokens = new List<Token>();

            var tokenIdentifier = token.AsNonterminal.FindToken(SqlGrammarConstants.Identifier);
            if (tokenIdentifier != null)
            {
                identifiersTokens.Add(tokenIdentifier);
            }

            tokenIdentifier = token.AsNonterminal.FindToken(SqlGrammarConstants.StSetClauseList);
            if (tokenIdentifier != null)
            {
                identifiersTokens.Add(tokenIdentifier);
            }

            tokenIdentifier = token.AsNonterminal.FindToken(2709);
            var tokenSE = tokenIdentifier?.AsNonterminal.FindToken(SqlGrammarConstants.FROM);
            if (tokenSE != null)
            {
                var tokenTableName = tokenSE.NextNonComment();

                if (tokenTableName != null)
                {
                    identifiersTokens.Add(tokenTableName);
                }
            }

            var tokenSearchCondition = tokenIdentifier?.AsNonterminal.FindToken(SqlGrammarConstants.WHERE);
            if (tokenSearchCondition != null)
            {
                var tokenWhereArgument = tokenSearchCondition.NextNonComment();

                if (tokenWhereArgument != null)
                {
                    identifiersTokens.Add(tokenWhereArgument);
                }
            }

            return identifiersTokens;
        }
    }
}
