/*
 * Carries a column rename into a view's SELECT. When the token holds a SELECTBODY, the first
 * qualified name matching the old name is renamed, but only when RenameViewColumn is set.
 * Otherwise the top query specification goes through two passes. The first rewrites string aliases
 * equal to the old name, keeping their quoting style. The second runs only if Modified is still
 * false: a ColumnParser walks the columns and calls ProcessColumn, which either gives a bare
 * column with the old name an alias holding the new name or expands a wildcard into an explicit
 * column list. Each change swaps tokens in the parse tree, rebinds neighbouring terminals and sets
 * Modified.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Globalization;
using StringHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
	using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

	/// <summary>
	/// Fields are set on each Format call and read by the alias helpers and the parser callback.
	/// </summary>
	internal class SmartRenameColumnViewDeclaration : Refactor
	{
		private SmartRenameGlobalContext m_context;
		private MetadataHelper m_metadataHelper;

		#region Constructors

		public SmartRenameColumnViewDeclaration(FormattingLogger logger) : base(logger) { }

		#endregion Constructors

		#region Methods

		protected override void Format(Token token,
			RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			m_context = globalRefactorContext as SmartRenameGlobalContext;
			// If the context is not a SmartRenameGlobalContext, m_context becomes null and nothing
			// is changed.
			if (m_context == null) return;
            m_metadataHelper = refactorContextSettings.MetadataHelper;

            // SELECTBODY is searched for with SELECT passed as the second argument. A null result
            // sends the token down the alias and column passes instead.
            Token selectToken = token.AsNonterminal.FindToken((int) SymbolTableConstants.SELECTBODY,
                new[] {(int) SymbolTableConstants.SELECT},
                null);

            if (selectToken == null)
            {
                NonterminalToken selectStmt = token.AsNonterminal.FindTokenNonRecursive((int)SymbolTableConstants.QUERY_SPECIFICATION, (int)SymbolTableConstants.SELECT_STATEMENT) as NonterminalToken;
                ProcessAliasesInSelect(selectStmt);
                // Once Modified is true, the column pass is skipped. That happens when the alias
                // pass renamed something or when it was already set.
                if (m_context.Modified) return;
                List<DataSource> additionalDS = RefactorHelper.GetAdditionalDataSources(globalRefactorContext, refactorContextSettings);
                ProcessColumnsInSelect(selectStmt, additionalDS);
                return;
            }

            // In this branch nothing changes unless view columns are being renamed.
            if (!m_context.RenameViewColumn)
                return;

            foreach (NonterminalToken sqlToken in selectToken.AsNonterminal.FindTokens(
                (int) SymbolTableConstants.QUALIFIED_NAME, null, (int) SymbolTableConstants.QUALIFIED_NAME))
            {
                ObjectName onMaster = ObjectName.GetObjectName(sqlToken);
                // Only the Name part of each qualified name is compared, and only the first match
                // is renamed before the method returns.
                if (m_metadataHelper.EqualsString(onMaster.Name, m_context.OldName))
                {
                    ParsedTreeHelper.RenameColumn(sqlToken, m_context.OldName, m_context.NewName);
                    m_context.Modified = true;
                    return;
                }
            }
		}

        /// <summary>
        /// Returns the last of at most two non-comment terminals, and only if it is a QUOTED_STRING
        /// or EXTENDED_STRING. No terminals, or three or more, give null. For example, terminals
        /// [Ident, 'x'] give the 'x' token, and [a, b, c] give null when c is reached.
        /// </summary>
        private static TerminalToken GetAliasFromAllExpression(NonterminalToken allExpression)
        {
            List<TerminalToken> terminalTokens = allExpression.FindTerminals();

            int tokensCounter = 0;
            TerminalToken terminalToken = null;
            foreach (TerminalToken token in terminalTokens)
            {
                if (token is CommentToken)
                    continue;

                // The counter is 2 after two accepted terminals, so a third terminal triggers this
                // return.
                if (tokensCounter > 1)
                    return null;

                terminalToken = token;
                tokensCounter++;
            }

            if (terminalToken == null)
                return null;

            if (terminalToken.Symbol.Index == (int) SymbolTableConstants.QUOTED_STRING
                || terminalToken.Symbol.Index == (int) SymbolTableConstants.EXTENDED_STRING)
                return terminalToken;

            return null;
        }

        /// <summary>
        /// Same rule as GetAliasFromAllExpression, except that AS keywords are skipped as well as
        /// comments. So AS 'Total' counts as one terminal and gives the 'Total' token.
        /// </summary>
        private static TerminalToken GetAliasFromSelectSource(NonterminalToken selectSource)
        {
            List<TerminalToken> terminalTokens = selectSource.FindTerminals();

            int tokensCounter = 0;
            TerminalToken terminalToken = null;
            foreach (TerminalToken token in terminalTokens)
            {
                if (token is CommentToken || token.Symbol.Index == (int) SymbolTableConstants.AS)
                    continue;

                if (tokensCounter > 1)
                    return null;

                terminalToken = token;
                tokensCounter++;
            }

            if (terminalToken == null)
                return null;

            if (terminalToken.Symbol.Index == (int) SymbolTableConstants.QUOTED_STRING 
                || terminalToken.Symbol.Index == (int) SymbolTableConstants.EXTENDED_STRING)
                return terminalToken;

            return null;
        }

        /// <summary>
        /// Gives the alias text without its quoting, for comparison with the old name. Any other
        /// token kind gives an empty string.
        /// </summary>
        private static string GetAliasFromTerminalToken(TerminalToken terminalToken)
        {
            switch (terminalToken.Symbol.Index)
            {
                case (int) SymbolTableConstants.QUOTED_STRING:
                    return StringHelper.ExtractQuoteString(terminalToken.Text);
                case (int) SymbolTableConstants.EXTENDED_STRING:
                    return StringHelper.UnquoteObjectName(terminalToken.Text);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds the replacement alias text in the same kind of token as the old alias.
        /// </summary>
        private static string GetNewAliasTokenText(string newAlias, TerminalToken aliasToken)
        {
            string formatedNewName = newAlias;
            switch (aliasToken.Symbol.Index)
            {
                case (int) SymbolTableConstants.QUOTED_STRING:
                    // An N prefix on the old literal is kept in its original case, and single
                    // quotes in the new name are doubled. For example, new name O'Hara with old
                    // text N'Old' gives N'O''Hara'.
                    bool nPresent = aliasToken.Text.StartsWith("n", StringComparison.OrdinalIgnoreCase);
                    return string.Format(CultureInfo.InvariantCulture, 
                        "{1}'{0}'", newAlias.Replace("'", "''"), nPresent ? aliasToken.Text.Substring(0, 1) : string.Empty);
                case (int) SymbolTableConstants.EXTENDED_STRING:
                    formatedNewName = aliasToken.Text;
                    // Unquoting the old text yields its quote type, which the new name then takes.
                    // The new name is unquoted first so that QuoteString starts from its bare
                    // text.
                    StringHelper.QuoteType quoteType = ObjectName.UnqouteString(ref formatedNewName);

                    string newNameWithoutQuotes = newAlias;
                    ObjectName.UnqouteString(ref newNameWithoutQuotes);

                    // If the new alias is not a valid identifier, use square brackets as delimiter.
                    if (quoteType == StringHelper.QuoteType.None && !StringHelper.IsIdentifier(newNameWithoutQuotes))
                        quoteType = StringHelper.QuoteType.SquareBracket;

                    return StringHelper.QuoteString(newNameWithoutQuotes, quoteType);
            }

            // Any other token kind gets the new name unchanged.
            return formatedNewName;
        }

        /// <summary>
        /// Process aliases equal columns for this SELECT
        /// </summary>
        /// <param name="selectSource">Full select source element</param>
        /// <returns>true when this element is alias for all, false if not</returns>
        private bool ProcessAliasEqualColumn(NonterminalToken selectSource)
        {
            // skip elements that are not alias for all
            Token dot = selectSource.FindTokenNonRecursive((int) SymbolTableConstants.DOT);

            // Without a DOT directly under the select source, the element goes to the column-alias
            // path.
            if (dot == null) return false;

            // The alias is looked for in the first non-comment child of the select source.
            TerminalToken aliasAllToken = GetAliasFromAllExpression(selectSource.FirstTokenNonComment as NonterminalToken);

            if (aliasAllToken != null)
            {
                // Returning false passes the element on to ProcessColumnAsAlias, which also does
                // nothing without RenameViewColumn.
                if (!m_context.RenameViewColumn)
                    return false;

                if (m_metadataHelper.EqualsString(GetAliasFromTerminalToken(aliasAllToken), m_context.OldName))
                {
                    // The new terminal keeps the old symbol and PrecedingGarbage, so only the
                    // alias text changes.
                    TerminalToken newAliasTerminalToken = new TerminalToken(aliasAllToken.Symbol,
                        GetNewAliasTokenText(m_context.NewName, aliasAllToken),
                        new Location(),
                        aliasAllToken.PrecedingGarbage);

                    // The neighbours outside the parent are read while the old token is still
                    // linked, because the new token has no links yet. After the swap, the parent
                    // is rebound between them.
                    TerminalToken lMost = aliasAllToken.Parent.LeftmostTerminal.PreviousTerminal;
                    TerminalToken rMost = aliasAllToken.Parent.RightmostTerminal.NextTerminal;

                    aliasAllToken.Parent.Tokens[aliasAllToken.ChildIndex] = newAliasTerminalToken;
                    TokenHelper.ClearMostBinding(aliasAllToken.Parent); // Clear binding for parent nonterminal.
                    TokenHelper.Bind(aliasAllToken.Parent, lMost, rMost);

                    m_context.Modified = true;
                }
            }
            // A DOT element counts as handled even when no alias was found or renamed, so
            // ProcessColumnAsAlias is not tried for it.
            return true;
        }

        private void ProcessAliasesInSelect(NonterminalToken token)
        {
            // The SELECT_LIST is searched with the listed symbols passed as FindToken's second
            // argument. If there is no list, there is nothing to do.
            Token topSelect = token.AsNonterminal.FindToken((int) SymbolTableConstants.SELECT_LIST,
                new[]
                {
                    (int) SymbolTableConstants.QUERY_SPECIFICATION,
                    (int) SymbolTableConstants.SPROC_OPTION_LIST,
                    (int) SymbolTableConstants.KEEP_CLAUSES,
                    (int) SymbolTableConstants.SELECT_INTO_TABLE
                },
                null);
            if (topSelect == null) return;

            // INSERT_STATEMENT is passed as the second argument of the SELECT_SOURCE search.
            IList<Token> selectSources = topSelect.AsNonterminal.FindTokens(
                (int) SymbolTableConstants.SELECT_SOURCE,
                new[] {(int) SymbolTableConstants.INSERT_STATEMENT}, null);

            foreach (Token t in selectSources)
            {
                // if this is the alias for all (greater?)
                if (ProcessAliasEqualColumn(t.AsNonterminal))
                {
                    continue;
                }

                // process column as alias
                NonterminalToken selectSource = t.Parent;

                // The parent of the select source is passed because the COLUMN_ALIAS is looked for
                // directly under that parent.
                ProcessColumnAsAlias(selectSource);
            }
        }

        /// <summary>
        /// Parser callback. Without RenameViewColumn only a * column goes on; it is then still
        /// expanded, but with no new names.
        /// </summary>
        private void ProcessColumn(NonterminalToken statementToken,
            Token columnToken,
            string columnName,
            ObjectName parentName,
            DataSource ds)
        {
            if (!m_context.RenameViewColumn && !m_metadataHelper.EqualsString(columnName, "*"))
                return;

            // The column must sit in a plain select list item. CheckParent is given the expected
            // ancestor symbols, from COLUMN up to SELECT_SOURCE.
            if (!ParsedTreeHelper.CheckParent(columnToken,
                (int) SymbolTableConstants.COLUMN,
                (int) SymbolTableConstants.EXPRESSION,
                (int) SymbolTableConstants.FULL_COLUMN_NAME,
                (int) SymbolTableConstants.SELECT_SOURCE_ITEM,
                (int) SymbolTableConstants.SELECT_SOURCE))
                return;

            NonterminalToken selectSourceToken = columnToken.FindParent((int) SymbolTableConstants.SELECT_SOURCE) as NonterminalToken;
            if (selectSourceToken == null)
                return;

            // Skip some special selects
            if (selectSourceToken.FindParent((int) SymbolTableConstants.SELECT_SOURCE_ITEM) != null 
                || selectSourceToken.FindParent((int) SymbolTableConstants.SELECT_ASSIGN) != null)
                return;

            // Skip column with alias
            if (selectSourceToken.FindTokenNonRecursive((int) SymbolTableConstants.DOT) != null)
                return;

            // The select expression is the parent of the select source, and the new alias is
            // appended to its children.
            NonterminalToken selectExpressionToken = selectSourceToken.Parent;
            
            // skip columns that already have an alias
            if (selectExpressionToken.FindTokenNonRecursive((int) SymbolTableConstants.COLUMN_ALIAS) != null)
                return;
            
            // in columns with the same name as old column
            if (m_metadataHelper.EqualsString(ObjectName.GetObjectName(columnToken).Name, m_context.OldName))
            {
                // Neighbours are captured before the swap, as in the alias rewrite, because the
                // rebuilt expression is not yet linked.
                TerminalToken lMost = selectExpressionToken.Parent.LeftmostTerminal.PreviousTerminal;
                TerminalToken rMost = selectExpressionToken.Parent.RightmostTerminal.NextTerminal;
                // A child array one longer than the old one holds the old children followed by the
                // alias token. So OldCol becomes OldCol followed by the alias NewCol, and the
                // output column is then named NewCol.
                SimpleArray<Token> tokens = new SimpleArray<Token>(selectExpressionToken.Tokens.Length + 1);
                tokens.Add(selectExpressionToken.Tokens);
                tokens.Add(ParsedTreeHelper.CreateColumnAliasToken(m_context.NewName));
                NonterminalToken newSelectExpressionToken = new NonterminalToken(selectExpressionToken.Symbol,
                    tokens, false);
                // The rebuilt expression replaces the old one in the same child slot of its
                // parent.
                selectExpressionToken.Parent.Tokens[selectExpressionToken.ChildIndex] = newSelectExpressionToken;
                TokenHelper.ClearMostBinding(selectExpressionToken.Parent); // Clear binding for parent nonterminal.
                TokenHelper.Bind(selectExpressionToken.Parent, lMost, rMost);
                m_context.Modified = true;
            }
            else if (m_metadataHelper.EqualsString(columnName, "*") && ds != null)
            {
                ProcessWildcardColumn(columnToken, ds);
            }
        }

        /// <summary>
        /// The argument is the parent of a select source. A COLUMN_ALIAS directly under it is
        /// renamed when its string alias equals the old name, using the same replace-and-rebind
        /// steps as ProcessAliasEqualColumn.
        /// </summary>
        private void ProcessColumnAsAlias(NonterminalToken selectBody)
        {
            Token aliasSource = selectBody.FindTokenNonRecursive((int) SymbolTableConstants.COLUMN_ALIAS);
            if (aliasSource == null)
                return;
            
            if (!m_context.RenameViewColumn)
                return;

            TerminalToken aliasTerminal = GetAliasFromSelectSource(aliasSource.AsNonterminal);

            if (aliasTerminal != null && m_metadataHelper.EqualsString(GetAliasFromTerminalToken(aliasTerminal), m_context.OldName))
            {
                TerminalToken newAliasTerminalToken = new TerminalToken(aliasTerminal.Symbol,
                    GetNewAliasTokenText(m_context.NewName, aliasTerminal),
                    new Location(), aliasTerminal.PrecedingGarbage);

                TerminalToken lMost = aliasTerminal.Parent.LeftmostTerminal.PreviousTerminal;
                TerminalToken rMost = aliasTerminal.Parent.RightmostTerminal.NextTerminal;

                aliasTerminal.Parent.Tokens[aliasTerminal.ChildIndex] = newAliasTerminalToken;
                TokenHelper.ClearMostBinding(aliasTerminal.Parent); // Clear binding for parent nonterminal.
                TokenHelper.Bind(aliasTerminal.Parent, lMost, rMost);
                m_context.Modified = true;
            }
        }

        private void ProcessColumnsInSelect(NonterminalToken token, IEnumerable<DataSource> dataSources)
        {
            string dbo = null;
            if (m_context.ProcessedObjectName != null)
                dbo = m_context.ProcessedObjectName.SchemaName;
            // The schema is null when the context has no processed object name. This parser sets
            // ProcessNotAllowedColumns, while the SELECT statement refactor sets RenameProcessing.
            ColumnParser parser = new ColumnParser(m_metadataHelper, dataSources, dbo);
            parser.ProcessNotAllowedColumns = true;
            parser.ProcessColumnEvent += ProcessColumn;
            parser.ProcessColumns(token);
        }

        /// <summary>
        /// Expands * into an explicit column list when any column it stands for is being renamed.
        /// </summary>
        private void ProcessWildcardColumn(Token columnToken, DataSource ds)
        {
            List<ObjectName> onColumns = new List<ObjectName>();
            List<string> newNames = new List<string>();
            List<DataSource> processedDSs = new List<DataSource>();

            // A data source with Childs contributes its children in place of itself.
            if (ds.Childs != null)
                processedDSs.AddRange(ds.Childs);
            else
                processedDSs.Add(ds);
            // True when the context's object is among the helper's ProcessedObjects. In that case
            // every matching column counts, whether or not its data source is an alias source.
            bool objectIsProcessed = Array.IndexOf<Scripting.ISqlObject>(m_context.Helper.ProcessedObjects, m_context.ProcessedObject) >= 0;
            
            bool haveRenamedColumn = false;
            foreach (DataSource dataSource in processedDSs)
            {
                // Any data source with no known columns stops the whole expansion, even after
                // earlier sources matched.
                if (dataSource.Columns.Count == 0)
                    return;

                string dsName = RefactorHelper.GetDataSourceName(dataSource);
                foreach (SourceColumn sc in dataSource.Columns.Data)
                {
                    // The data source name is stored as the SchemaName of each listed column.
                    ObjectName objectNameSc = new ObjectName {Name = sc.ColumnName, SchemaName = dsName};

                    // A column of an aliased data source is processed only when the object itself is being processed
                    if (((!dataSource.IsAliasSource && m_context.Helper.NeedReplace(dataSource)) || objectIsProcessed) &&
                        m_metadataHelper.EqualsString(sc.ColumnName, m_context.OldName))
                    {
                        haveRenamedColumn = true;
                        // Without RenameViewColumn, a match still forces the expansion, but with
                        // null as its new name.
                        string addNewName = m_context.RenameViewColumn ? m_context.NewName : null;
                        newNames.Add(addNewName);
                    }
                    else
                        newNames.Add(null);
                    // onColumns and newNames stay parallel, one entry per column. For columns A,
                    // OldCol and B of source t with view renaming on, they hold [t.A, t.OldCol,
                    // t.B] and [null, NewCol, null].
                    onColumns.Add(objectNameSc);
                }
            }

            // Nothing is replaced unless at least one column matched.
            if (haveRenamedColumn)
            {
                ParsedTreeHelper.ReplaceStarOnListColumns(columnToken, onColumns, newNames);
                m_context.Modified = true;
            }
        }

        #endregion Methods
    }
}
