/*
 * Holds one column reference from a query, split into a column name and an optional qualifier,
 * plus links to the DataSource it belongs to. The constructors take the reference from a parse
 * token or an ObjectName. SetParentColumnName turns ROWGUIDCOL or $ROWGUID references into a
 * generated column name marked by IsRowGuidCol. FillParentFromSources gives the column a composite
 * parent built from several sources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
    internal class ParsedColumn
    {
        private readonly MetadataHelper m_source;
        private string m_columnAlias;
        private DataSourceCollection m_dataSourcesForArrange;

        public ParsedColumn(MetadataHelper source)
        {
            m_source = source;
            IsSourceColumn = false;
        }

        public ParsedColumn(Token parentName, MetadataHelper source) : this(source)
        {
            SetParentColumnName(parentName);
        }

        /// <summary>
        /// ParentColumn takes the last name part. What MoveRight leaves becomes ParentName only
        /// when its Name is non-empty; otherwise ParentName stays null.
        /// </summary>
        public ParsedColumn(ObjectName columnName, MetadataHelper source) : this(source)
        {
            ParentColumn = columnName.Name;
            ObjectName name = columnName.Clone();
            name.MoveRight();

            if (!string.IsNullOrEmpty(name.Name))
            {
                ParentName = name;
            }
        }

        internal string ColumnName
        {
            // An alias set through the setter takes precedence over the source column name, and
            // this is the value AllowColumn looks up.
            get { return m_columnAlias ?? ParentColumn; }
            set { m_columnAlias = value; }
        }

        internal Token ColumnToken { get; set; }

        internal DataSourceCollection DataSourcesForArrange
        {
            // Created on first read, so callers never see null.
            get { return m_dataSourcesForArrange ?? (m_dataSourcesForArrange = new DataSourceCollection()); }
        }

        internal bool IsEmptyParentName
        {
            get
            {
                // True when there is no qualifier or its Name is null or empty.
                if (string.IsNullOrEmpty(ParentName?.Name))
                {
                    return true;
                }

                return false;
            }
        }

        internal bool IsExpression { get; set; }

        internal bool IsRowGuidCol { get; set; }

        internal bool IsSourceColumn { get; set; }

        internal bool NotArranged { get; set; }

        internal DataSource Parent { get; set; }

        internal string ParentColumn { get; set; }

        internal ObjectName ParentName { get; set; }

        /// <summary>
        /// Does nothing for an empty collection. Otherwise it reuses the existing Parent or creates
        /// one, and FillFromSomeSources sets that parent's name and adds the columns and aliases of
        /// the sources.
        /// </summary>
        internal void FillParentFromSources(DataSourceCollection dataSources)
        {
            if (dataSources.Count > 0)
            {
                if (Parent == null)
                {
                    Parent = new DataSource(m_source);
                }

                Parent.FillFromSomeSources(dataSources);
            }
        }

        /// <summary>
        /// Sets ParentColumn, ParentName and ColumnToken from a column name token.
        /// </summary>
        internal void SetParentColumnName(Token inColumnToken)
        {
            ObjectName name = ObjectName.GetObjectName(inColumnToken);

            // ROWGUIDCOL handling applies only when the name resolves to the keyword and the token
            // written in that position is the keyword too.
            if (m_source.EqualsString(name.Name, "ROWGUIDCOL") || m_source.EqualsString(name.Name, "$ROWGUID"))
            {
                Token lastSimpleToken = null;
                NonterminalToken columnNameNonterminalToken = inColumnToken as NonterminalToken;

                if (columnNameNonterminalToken != null)
                {
                    // For a compound token, the last SIMPLETABLENAME is used, and its leftmost
                    // non-comment terminal holds the written text.
                    if (inColumnToken.Symbol.Index != (int) IndexForSymbols.SIMPLETABLENAME)
                    {
                        List<int> simpleSymbols = new List<int> {(int) IndexForSymbols.SIMPLETABLENAME};
                        List<Token> simpleTokens = ParsedTreeHelper.FindTokens(columnNameNonterminalToken,
                            simpleSymbols, null, simpleSymbols);

                        if (simpleTokens.Count > 0)
                        {
                            lastSimpleToken = simpleTokens[simpleTokens.Count - 1];
                        }
                    }
                    else
                    {
                        lastSimpleToken = inColumnToken;
                    }

                    lastSimpleToken = ((NonterminalToken) lastSimpleToken)?.LeftmostTerminalNonComment;
                }
                else
                {
                    lastSimpleToken = inColumnToken;
                }

                if (lastSimpleToken != null)
                {
                    if (m_source.EqualsString(lastSimpleToken.Text, "ROWGUIDCOL") ||
                        m_source.EqualsString(lastSimpleToken.Text, "$ROWGUID"))
                    {
                        // The column name becomes the keyword, an underscore and the keyword's
                        // hash code, so AllowColumn matches it through IsRowGuidCol rather than by
                        // name; ColumnToken is not set on this path.
                        ParentColumn = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", name.Name,
                            name.Name.GetHashCode());
                        name.MoveRight();
                        ParentName = name;
                        IsRowGuidCol = true;
                        return;
                    }
                }
            }

            ParentColumn = name.Name;
            name.MoveRight();
            // An unqualified name leaves ParentName null rather than holding an empty name.
            ParentName = string.IsNullOrEmpty(name.Name) ? null : name;
            ColumnToken = inColumnToken;
        }
    }
}
