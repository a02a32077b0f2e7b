/*
 * Represents one column reference taken from a parsed query: the referenced column name, an
 * optional qualifier naming its source, and an optional alias. SetParentColumnName splits a name
 * token into these parts and detects ROWGUIDCOL and $ROWGUID references. Those are given a
 * synthetic name and marked IsRowGuidCol, which DataSource.AllowColumn then matches against any
 * source that has a row-guid column. FillParentFromSources attaches a merged alias DataSource when
 * a column comes from several sources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Refactoring.Helpers
{
    internal class ParsedColumn
    {
        private readonly MetadataHelper m_source;
        private string m_parentColumnName;
        private string m_columnAlias;
        private Token m_columnToken;
        private ObjectName m_scriptParentName;
        private bool m_isSourceColumn;
        private DataSource m_parent;
        private bool m_isRowGuidCol;

        public ParsedColumn(MetadataHelper source)
        {
            m_source = source;
            m_isSourceColumn = false;
        }

        public ParsedColumn(Token parentName, MetadataHelper source)
            : this(source)
        {
            SetParentColumnName(parentName);
        }

        /// <summary>
        /// The first name part becomes the column name. A clone shifted with MoveRight is kept as
        /// the qualifier only if it has a non-empty Name.
        /// </summary>
        public ParsedColumn(ObjectName columnName, MetadataHelper source)
            : this(source)
        {
            m_parentColumnName = columnName.Name;

            ObjectName temp = columnName.Clone();
            temp.MoveRight();
            if (!string.IsNullOrEmpty(temp.Name))
            {
                m_scriptParentName = temp;
            }
        }

        #region Internal properties

        internal DataSource Parent { get { return m_parent; } set { m_parent = value; } }

        internal ObjectName ParentName { get { return m_scriptParentName; } set { m_scriptParentName = value; } }

        internal bool IsEmptyParentName { get { if (ParentName == null) return true; else return string.IsNullOrEmpty(ParentName.Name); } }

        /// <summary>
        /// An alias set through the setter takes priority. The setter never changes ParentColumn.
        /// </summary>
        internal string ColumnName { get { return m_columnAlias ?? m_parentColumnName; } set { m_columnAlias = value; } }

        internal string ParentColumn { get { return m_parentColumnName; } }

        public Token ColumnToken { get { return m_columnToken; } internal set { m_columnToken = value; } }

        internal bool IsSourceColumn { get { return m_isSourceColumn; } set { m_isSourceColumn = value; } }

        public long SelectLevel
        {
            // Assigned values are discarded.
            set { }
        }

        public bool IsRowGuidCol { get { return m_isRowGuidCol; } set { m_isRowGuidCol = value; } }

        #endregion

        #region internal methods

        /// <summary>
        /// Matching is done first on the name parts and then again on the actual terminal token.
        /// The terminal is the last descendant with symbol index 2399, or the token itself when it
        /// has that index. Only when both checks match is the reference treated as a row-guid
        /// column. In that case it is named as the name, an underscore and the name's string hash,
        /// and the method returns without recording ColumnToken.
        /// </summary>
        internal void SetParentColumnName(Token inColumnToken)
        {
            ObjectName columnName = ObjectName.GetObjectName(inColumnToken);

            if (m_source.EqualsString(columnName.Name, @"ROWGUIDCOL") ||
                m_source.EqualsString(columnName.Name, @"$ROWGUID"))
            {
                Token colToken = null;
                NonterminalToken ntToken = inColumnToken as NonterminalToken;
                if (ntToken != null)
                {
                    if (inColumnToken.Symbol.Index != 2399) //5L_FuncCol
                    {
                        List<int> findTokens = new List<int>();
                        findTokens.Add(2399);//5L_FuncCol
                        List<Token> tokens = ParsedTreeHelper.FindTokens(ntToken, findTokens, null, findTokens);
                        if (tokens.Count > 0)
                        {
                            colToken = tokens[tokens.Count - 1];
                        }
                    }
                    else
                    {
                        colToken = inColumnToken;
                    }

                    if (colToken != null)
                    {
                        colToken = ((NonterminalToken)colToken).LeftmostTerminalNonComment;
                    }
                }
                else
                {
                    colToken = inColumnToken;
                }

                if (colToken != null)
                {
                    if (m_source.EqualsString(colToken.Text, @"ROWGUIDCOL") ||
                        m_source.EqualsString(colToken.Text, @"$ROWGUID"))
                    {
                        m_parentColumnName = string.Format(
                                CultureInfo.InvariantCulture,
                                @"{0}_{1}",
                                columnName.Name, columnName.Name.GetHashCode());

                        columnName.MoveRight();
                        ParentName = columnName;
                        m_isRowGuidCol = true;
                        return;
                    }
                }
            }

            m_parentColumnName = columnName.Name;

            columnName.MoveRight();
            // An empty qualifier becomes null, so IsEmptyParentName is true for unqualified
            // columns.
            ParentName = string.IsNullOrEmpty(columnName.Name) ? null : columnName;

            m_columnToken = inColumnToken;
        }

        /// <summary>
        /// Does nothing for an empty array. Otherwise it creates the parent if needed and refills
        /// it from all the given sources.
        /// </summary>
        internal void FillParentFromSources(DataSourceArray dataSources)
        {
            if (dataSources.Count > 0)
            {
                if (m_parent == null)
                {
                    m_parent = new DataSource(m_source);
                }
                m_parent.FillFromSomeSources(dataSources);
            }
        }

        #endregion
    }
}
