/*
 * Applies a smart column rename to a view definition. When a SelectList node is found under the
 * declaration, Format renames only a matching ColumnName in it, and only if RenameViewColumn is
 * set. Otherwise it rewrites aliases in the SELECT body and then, if the context is still
 * unmodified, runs a ColumnParser. The parser's callback, ProcessColumn, either appends an alias
 * carrying the new name to an unaliased column or expands a * into a list of columns. Format
 * stores the context and metadata helper in fields that every later step reads, so Format must run
 * first.
 */
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.Formatting.Parse;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    internal class SmartRenameColumnViewDeclaration : Refactor
    {
        private SmartRenameGlobalContext m_context;
        private MetadataHelper m_metadataHelper;


        public SmartRenameColumnViewDeclaration(FormattingLogger logger)
            : base(logger)
        { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            m_context = globalRefactorContext as SmartRenameGlobalContext;
            if (m_context == null)
            {
                return;
            }

            m_metadataHelper = refactorContextSettings.MetadataHelper;
            // column is non-null when a SelectList node is found, and then the names come from
            // that node rather than from the SELECT body.
            Token column = token.AsNonterminal.FindToken(new[] { (int)Rulenames.SelectList }, new[] { (int)Rulenames.SelectItem }, null);
            if (column == null)
            {
                var selectStatement = token.AsNonterminal.FindTokenNonRecursive(new[] { (int)Rulenames.SelectStatementBase, (int)Rulenames.QueryExpression }) as NonterminalToken;

                ProcessAliasesInSelect(selectStatement);

                // Column references are checked only while the context is not already marked
                // modified, for example by the alias pass just above, so a view whose alias was
                // renamed does not also get a new alias.
                if (m_context.Modified == false)
                {
                    var ds = RefactorHelper.GetAdditionalDataSources(globalRefactorContext, refactorContextSettings);
                    ProcessColumnsInSelect(selectStatement, ds);
                }
            }

            else
            {
                // With RenameViewColumn off, the names in the SelectList are kept as they are.
                if (m_context.RenameViewColumn == false)
                {
                    return;
                }
                var name = column.AsNonterminal.FindTokens(new[] { (int)Rulenames.ColumnName }, null, new[] { (int)Rulenames.ColumnName });

                foreach (NonterminalToken token1 in name)
                {
                    ObjectName name1 = ObjectName.GetObjectName(token1);
                    if (m_metadataHelper.EqualsString(name1.Name, m_context.OldName))
                    {
                        ParsedTreeHelper.RenameColumn(token1, m_context.OldName, m_context.NewName);
                        m_context.Modified = true;
                        // Only the first matching name is renamed.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each ExpressionAs node in the SELECT body goes first to ProcessAliasEqualColumn. Only
        /// when that reports the node was not handled does its parent go to ProcessColumnAsAlias,
        /// so each alias is handled in at most one form.
        /// </summary>
        private void ProcessAliasesInSelect(NonterminalToken token)
        {
            var selectBody = token.FindToken(new[] { (int)Rulenames.SelectBodyOpt },
                new[] { (int)Rulenames.SelectStatementBase, (int)Rulenames.ExpressionListNoParens, (int)Rulenames.ValueExpressionList, (int)Rulenames.UpdateStatementSet },
                null);

            if (selectBody == null)
            {
                return;
            }

            var aliasExpression = selectBody.AsNonterminal.FindTokens(new[] { (int)Rulenames.ExpressionAs }, new[] { (int)Rulenames.SelectBody }, null);
            foreach (Token expr in aliasExpression)
            {
                if (!ProcessAliasEqualColumn(expr.AsNonterminal))
                {
                    var selectSource = expr.Parent;
                    ProcessColumnAsAlias(selectSource);
                }
            }
        }

        /// <summary>
        /// Returns false when the expression has no SelectAsOpt or when RenameViewColumn is off,
        /// which lets the caller try the other alias form. Otherwise it returns true, even if the
        /// alias did not match the old name.
        /// </summary>
        private bool ProcessAliasEqualColumn(NonterminalToken selectSource)
        {
            if (selectSource.FindTokenNonRecursive((int)Rulenames.SelectAsOpt) == null)
            {
                return false;
            }

            // The alias is the last of at most two non-comment terminals in the expression's first
            // child; a longer expression yields no alias.
            TerminalToken alias = GetAliasFromAllExpression(selectSource.FirstTokenNonComment as NonterminalToken);

            if (alias != null)
            {
                if (!m_context.RenameViewColumn)
                {
                    return false;
                }

                if (m_metadataHelper.EqualsString(GetAliasFromTerminalToken(alias), m_context.OldName))
                {
                    // The new terminal keeps the old token's symbol and PrecedingGarbage, so only
                    // the text of the alias changes.
                    TerminalToken newTerminalToken = new TerminalToken(alias.Symbol, GetNewAliasTokenText(m_context.NewName, alias),
                        new Location(), alias.PrecedingGarbage);
                    // The neighbours outside the parent are read before the child is swapped, so
                    // that after ClearMostBinding, Bind can link the rebuilt parent between the
                    // same terminals.
                    TerminalToken prev = alias.Parent.LeftmostTerminal.PreviousTerminal;
                    TerminalToken next = alias.Parent.RightmostTerminal.NextTerminal;

                    alias.Parent.Tokens[alias.ChildIndex] = newTerminalToken;
                    TokenHelper.ClearMostBinding(alias.Parent);
                    TokenHelper.Bind(alias.Parent, prev, next);
                    m_context.Modified = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles an alias held in a SelectListElement child. It rewrites only a single
        /// quoted-string or identifier token equal to the old name, and only when RenameViewColumn
        /// is on.
        /// </summary>
        private void ProcessColumnAsAlias(NonterminalToken selectBody)
        {
            var body = selectBody.FindTokenNonRecursive((int)Rulenames.SelectListElement);
            if (body == null)
            {
                return;
            }

            if (m_context.RenameViewColumn == false)
            {
                return;
            }


            TerminalToken token = GetAliasFromSelectSource(body.AsNonterminal);
            if (token != null && m_metadataHelper.EqualsString(GetAliasFromTerminalToken(token), m_context.OldName))
            {
                TerminalToken newTerminalToken = new TerminalToken(token.Symbol, GetNewAliasTokenText(m_context.NewName, token), new Location(), token.PrecedingGarbage);
                TerminalToken prev = token.Parent.LeftmostTerminal.PreviousTerminal;
                TerminalToken next = token.Parent.RightmostTerminal.NextTerminal;
                token.Parent.Tokens[token.ChildIndex] = newTerminalToken;
                TokenHelper.ClearMostBinding(token.Parent);
                TokenHelper.Bind(token.Parent, prev, next);
                m_context.Modified = true;
            }
        }

        private void ProcessColumnsInSelect(NonterminalToken token, IEnumerable<DataSource> dataSources)
        {
            // Without a processed object name the parser gets a null schema.
            var schemaName = m_context.ProcessedObjectName != null ? m_context.ProcessedObjectName.SchemaName : null;

            var parser = new ColumnParser(m_metadataHelper, dataSources, schemaName);
            // This parser sets ProcessNotAllowedColumns, while the SELECT-statement refactor sets
            // RenameProcessing instead.
            parser.ProcessNotAllowedColumns = true;

            parser.ProcessColumnEvent += ProcessColumn;
            parser.ProcessColumns(token);
        }

        /// <summary>
        /// Comments and left parentheses are ignored. The counter lets at most two remaining
        /// terminals through and keeps the last one; a third returns null. Example: the terminals
        /// (, x, y give y, while x, y, z give null. The kept token must also be a quoted string or
        /// an identifier.
        /// </summary>
        private static TerminalToken GetAliasFromSelectSource(NonterminalToken selectSource)
        {
            var tokens = selectSource.FindTerminals();

            int c = 0;
            TerminalToken token = null;
            foreach (var focusToken in tokens)
            {
                if (focusToken is CommentToken || focusToken.Symbol.Index == (int)Tokens.LParen)
                {
                    continue;
                }

                if (c > 1)
                {
                    return null;
                }

                token = focusToken;
                c++;
            }

            if (token != null)
            {
                if (token.Symbol.Index == (int)Tokens.QuotedString ||
                    token.Symbol.Index == (int)Tokens.Identifier)
                {
                    return token;
                }
            }

            return null;
        }

        /// <summary>
        /// This is the same scan as GetAliasFromSelectSource, except that only comments are
        /// skipped, so a left parenthesis counts toward the two-terminal limit.
        /// </summary>
        private static TerminalToken GetAliasFromAllExpression(NonterminalToken allExpression)
        {
            var tokens = allExpression.FindTerminals();

            int c = 0;
            TerminalToken token = null;
            foreach (var focusToken in tokens)
            {
                if (focusToken is CommentToken)
                {
                    continue;
                }

                if (c > 1)
                {
                    return null;
                }

                token = focusToken;
                c++;
            }

            if (token != null)
            {
                if (token.Symbol.Index == (int)Tokens.QuotedString ||
                    token.Symbol.Index == (int)Tokens.Identifier)
                {
                    return token;
                }
            }

            return null;
        }

        /// <summary>
        /// A quoted string loses its quotes through ExtractQuoteString and an identifier through
        /// UnquoteObjectName, so the comparison uses the bare text. Other token kinds give
        /// String.Empty.
        /// </summary>
        private static string GetAliasFromTerminalToken(TerminalToken terminalToken)
        {

            string alias;
            var type = terminalToken.Symbol.Index;

            switch (type)
            {
                case (int)Tokens.QuotedString:
                    alias = StringHelper.ExtractQuoteString(terminalToken.Text);
                    break;
                case (int)Tokens.Identifier:
                    alias = StringHelper.UnquoteObjectName(terminalToken.Text);
                    break;
                default:
                    alias = String.Empty;
                    break;
            }

            return alias;
        }

        private static string GetNewAliasTokenText(string newAlias, TerminalToken aliasToken)
        {
            string name = newAlias;

            int tokenType = aliasToken.Symbol.Index;

            switch (tokenType)
            {
                case (int)Tokens.QuotedString:
                    // Example: the old alias N'Old' with the new name a'b gives N'a''b'. The N
                    // prefix is copied as written, and embedded quotes are doubled.
                    var isUnicodeLiteral = aliasToken.Text.StartsWith("n", StringComparison.OrdinalIgnoreCase);
                    return
                        string.Format(System.Globalization.CultureInfo.InvariantCulture, "{1}'{0}'", newAlias.Replace("'", "''"), isUnicodeLiteral ? aliasToken.Text.Substring(0, 1) : string.Empty);
                case (int)Tokens.Identifier:
                    name = aliasToken.Text;

                    // The old identifier's quote style is kept. An unquoted old alias switches to
                    // SquareBracket only when the unquoted new name fails
                    // StringHelper.IsIdentifier.
                    StringHelper.QuoteType quoteType = ObjectName.UnqouteString(ref name);

                    string addName = newAlias;
                    ObjectName.UnqouteString(ref addName);

                    if (quoteType == StringHelper.QuoteType.None && StringHelper.IsIdentifier(addName) == false)
                    {
                        quoteType = StringHelper.QuoteType.SquareBracket;
                    }

                    return StringHelper.QuoteString(addName, quoteType);
            }

            // Other token kinds get the new name unchanged.
            return name;
        }

        private void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName, ObjectName parentName, DataSource ds)
        {

            // With RenameViewColumn off, only * columns continue, because wildcard expansion still
            // runs then, just with null aliases.
            if (m_context.RenameViewColumn == false && m_metadataHelper.EqualsString(columnName, "*") == false)
            {
                return;
            }

            if (ParsedTreeHelper.CheckParent(columnToken, (int)Rulenames.OperatorExpression, (int)Rulenames.OrderByExpressionList, (int)Rulenames.CommaExpressionList, (int)Rulenames.ArgList, (int)Rulenames.ExpressionAs) == false)
            {
                return;
            }
            // The checks below pass only a column inside an ExpressionAs that has no SelectAsOpt
            // and is under no ArgList or OutputClause, and whose parent has no SelectListElement;
            // that is, a column with no alias of either form.
            var expr = columnToken.FindParent((int)Rulenames.ExpressionAs) as NonterminalToken;
            if (expr == null)
            {
                return;
            }
            if (expr.FindParent((int)Rulenames.ArgList) != null || expr.FindParent((int)Rulenames.OutputClause) != null)
            {
                return;
            }

            if (expr.FindTokenNonRecursive((int)Rulenames.SelectAsOpt) != null)
            {
                return;
            }

            var selectSource = expr.Parent;
            if (selectSource.FindTokenNonRecursive((int)Rulenames.SelectListElement) != null)
            {
                return;
            }

            if (m_metadataHelper.EqualsString(ObjectName.GetObjectName(columnToken).Name, m_context.OldName))
            {
                TerminalToken prev = selectSource.Parent.LeftmostTerminal.PreviousTerminal;
                TerminalToken next = selectSource.Parent.RightmostTerminal.NextTerminal;

                // Example: a select item Old with no alias is rebuilt as its existing children
                // plus one alias token for the new name, so the array is sized for the old
                // children plus one.
                SimpleArray<Token> tokens = new SimpleArray<Token>(selectSource.Tokens.Length + 1);
                tokens.Add(selectSource.Tokens);
                tokens.Add(ParsedTreeHelper.CreateColumnAliasToken(m_context.NewName));

                NonterminalToken newSelectSource = new NonterminalToken(selectSource.Symbol, tokens, false);
                selectSource.Parent.Tokens[selectSource.ChildIndex] = newSelectSource;
                TokenHelper.ClearMostBinding(((Token)selectSource).Parent);
                TokenHelper.Bind(selectSource.Parent, prev, next);
                m_context.Modified = true;
                return;
            }

            // This is reached only when the column name did not match the old name; a * is
            // expanded when its data source is known.
            if (m_metadataHelper.EqualsString(columnName, "*") && ds != null)
            {
                ProcessWildcardColumn(columnToken, ds);
                return;
            }
        }

        /// <summary>
        /// Builds parallel lists of columns and aliases, one entry for each column of each source.
        /// When a source has children, its children are used in its place.
        /// </summary>
        private void ProcessWildcardColumn(Token columnToken, DataSource ds)
        {
            List<ObjectName> columns = new List<ObjectName>();
            List<string> aliases = new List<string>();
            List<DataSource> dataSources = new List<DataSource>();

            if (ds.Childs != null)
            {
                dataSources.AddRange(ds.Childs);
            }

            else
            {
                dataSources.Add(ds);
            }

            // When the processed object is among the helper's ProcessedObjects, a column with the
            // old name gets an alias whatever NeedReplace says and even in an alias source.
            bool procParentChecked = Array.IndexOf(m_context.Helper.ProcessedObjects, m_context.ProcessedObject) >= 0;
            var any = false;

            foreach (DataSource dataSource in dataSources)
            {
                // If any source has no known columns, the method returns before any replacement,
                // so the * stays even when earlier sources matched.
                if (dataSource.Columns.Count == 0)
                {
                    return;
                }

                var dsName = RefactorHelper.GetDataSourceName(dataSource);
                foreach (SourceColumn column in dataSource.Columns.Data)
                {
                    ObjectName colName = new ObjectName();
                    colName.Name = column.ColumnName;
                    // The data source name is stored in SchemaName, so each expanded column is
                    // qualified by its source.
                    colName.SchemaName = dsName;

                    if (((dataSource.IsAliasSource == false && m_context.Helper.NeedReplace(dataSource)) || procParentChecked)
                        && m_metadataHelper.EqualsString(column.ColumnName, m_context.OldName))
                    {
                        any = true;
                        // With RenameViewColumn off, the column is still listed but gets no new
                        // alias.
                        string alias = m_context.RenameViewColumn ? m_context.NewName : null;
                        aliases.Add(alias);
                    }

                    else
                    {
                        aliases.Add(null);
                    }
                    columns.Add(colName);
                }
            }

            // Example: source t with columns a and Old, where t needs replacing and
            // RenameViewColumn is on, turns * into a and Old qualified by t, with aliases null and
            // the new name. With no matching column the * stays.
            if (any)
            {
                ParsedTreeHelper.ReplaceStarOnListColumns(columnToken, columns, aliases);
                m_context.Modified = true;
            }
        }
    }
}
