/*
 * Describes one column reference parsed from a SELECT: the referenced column name, an optional
 * alias, the qualifier written in the script and the data source it is resolved against.
 * SetParentColumnName splits a column token into the column name and its qualifier, treating
 * ROWGUIDCOL and $ROWGUID references specially, and FillParentFromSources then assigns the parent
 * source, merging several candidates into one alias DataSource. The EqualsBy methods match columns
 * by effective name, optionally also by qualifier, through the MetadataHelper's EqualsString.
 * ValueColumn and VariableColumn are columns without a parsed qualifier, one for a numbered value
 * and one named after a variable.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Globalization;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    internal class ParsedColumn
    {
        #region Fields

        /// <summary>
        /// Grammar symbol index that SetParentColumnName searches for when locating the token that
        /// spelled the row-guid keyword.
        /// </summary>
        private const int Name1 = 2399;

        private readonly MetadataHelper m_source;
        /// <summary>
        /// Column name taken from the parsed token; the ColumnName getter falls back to it when no
        /// alias is set.
        /// </summary>
        private string m_parentColumnName;
        private string m_columnAlias;
        protected Token m_columnToken;
        /// <summary>
        /// The qualifier as written in the script, as opposed to m_parent, which is the source the
        /// column is resolved to.
        /// </summary>
        private ObjectName m_scriptParentName;
        private bool m_isSourceColumn;
        private long m_selectLevel;
        private DataSource m_parent;
        private bool m_isRowGuidCol;

        #endregion

        #region C'tor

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

        #endregion

        #region Properties

        internal DataSource Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        internal ObjectName ParentName
        {
            get
            {
                return m_scriptParentName;
            }
            set
            {
                m_scriptParentName = value;
            }
        }

        /// <summary>
        /// True for a null qualifier or one with an empty Name, whatever its other parts hold.
        /// </summary>
        internal bool IsEmptyParentName
        {
            get
            {
                if (ParentName == null)
                {
                    return true;
                }
                if (string.IsNullOrEmpty(ParentName.Name))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The getter prefers the alias over the parsed name; the setter changes only the alias,
        /// and setting null brings the parsed name back.
        /// </summary>
        internal string ColumnName
        {
            get
            {
                return m_columnAlias ?? m_parentColumnName;
            }
            set
            {
                m_columnAlias = value;
            }
        }

        internal string ParentColumn
        {
            get
            {
                return m_parentColumnName;
            }
        }

        public Token ColumnToken
        {
            get
            {
                return m_columnToken;
            }
        }

        internal bool IsSourceColumn
        {
            get
            {
                return m_isSourceColumn;
            }
            set
            {
                m_isSourceColumn = value;
            }
        }

        /// <summary>
        /// Looks only at the parsed name, not the alias, and requires it to be exactly "*" under
        /// ordinal comparison.
        /// </summary>
        internal bool IsStar
        {
            get
            {
                if (string.IsNullOrEmpty(m_parentColumnName))
                {
                    return false;
                }
                if (m_parentColumnName.Equals("*"))
                {
                    return true;
                }
                return false;
            }
        }

        internal long SelectLevel
        {
            get
            {
                return m_selectLevel;
            }
            set
            {
                m_selectLevel = value;
            }
        }

        internal bool IsRowGuidCol
        {
            get
            {
                return m_isRowGuidCol;
            }
            set
            {
                m_isRowGuidCol = value;
            }
        }

        /// <summary>
        /// Stricter than IsEmptyParentName: a non-null qualifier counts as empty only when it has
        /// just a name part and that part is empty.
        /// </summary>
        private bool IsScriptParentNameNullOrEmpty
        {
            get
            {
                return m_scriptParentName == null || (m_scriptParentName.HasOnlyName && string.IsNullOrEmpty(m_scriptParentName.Name));
            }
        }

        internal MetadataHelper Source
        {
            get
            {
                return m_source;
            }
        }

        #endregion

        #region Methods

        internal void SetColumnExpression(Token inColumnToken)
        {
            m_columnToken = inColumnToken;
        }

        /// <summary>
        /// Splits the token into the column name and its qualifier; for a row-guid keyword it first
        /// confirms that the spelled terminal really is that keyword before marking the column as a
        /// row-guid reference.
        /// </summary>
        internal void SetParentColumnName(Token inColumnToken)
        {
            ObjectName parseObj = ObjectName.GetObjectName(inColumnToken);

            if (Source.EqualsString(parseObj.Name, "ROWGUIDCOL") || Source.EqualsString(parseObj.Name, "$ROWGUID"))
            {
                Token lastRowGuid = null;
                if (inColumnToken is NonterminalToken)
                {
                    if (inColumnToken.Symbol.Index != Name1)
                    {
                        List<int> ignoreTerminals = new List<int>();
                        ignoreTerminals.Add(Name1);
                        // When the token is not itself the Name1 symbol, the last token that
                        // FindTokens returns for that symbol is used.
                        List<Token> ret = Helpers.ParsedTreeHelper.FindTokens(inColumnToken as NonterminalToken, ignoreTerminals, null, ignoreTerminals);
                        if (ret.Count > 0)
                        {
                            lastRowGuid = ret[ret.Count - 1];
                        }
                    }
                    else
                    {
                        lastRowGuid = inColumnToken;
                    }
                    if (lastRowGuid != null)
                    {
                        // The candidate is reduced to its leftmost non-comment terminal so that
                        // its text can be compared with the keywords.
                        lastRowGuid = (lastRowGuid as NonterminalToken).LeftmostTerminalNonComment;
                    }
                }
                else
                {
                    lastRowGuid = inColumnToken;
                }
                if (lastRowGuid != null)
                {
                    // Only a matching spelled terminal marks the column as a row-guid reference;
                    // otherwise control falls through to the ordinary path below.
                    if (Source.EqualsString(lastRowGuid.Text, "ROWGUIDCOL") || Source.EqualsString(lastRowGuid.Text, "$ROWGUID"))
                    {
                        // The stored name becomes the keyword plus "_" and the runtime hash of the
                        // keyword, so it no longer equals the plain keyword in name lookups, and
                        // AllowColumn accepts it through IsRowGuidCol.
                        m_parentColumnName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", parseObj.Name, parseObj.Name.GetHashCode());
                        parseObj.MoveRight();
                        this.ParentName = parseObj;
                        this.m_columnToken = inColumnToken;
                        m_isRowGuidCol = true;
                        return;
                    }
                }
            }
            // In both paths MoveRight is applied before the ObjectName is kept as the qualifier,
            // and the whole token is kept as the column expression.
            m_parentColumnName = parseObj.Name;
            parseObj.MoveRight();
            this.ParentName = parseObj;
            this.m_columnToken = inColumnToken;
        }

        /// <summary>
        /// With no sources nothing changes; one source becomes the parent directly; several are
        /// merged by FillFromSomeSources into the current parent, or into a new unnamed DataSource
        /// when there is none, so an existing parent is appended to and renamed.
        /// </summary>
        internal void FillParentFromSources(DataSourceArray dataSources)
        {
            if (dataSources.Count > 0)
            {
                if (dataSources.Count == 1)
                {
                    m_parent = dataSources[0];
                }
                else
                {
                    if (m_parent == null)
                    {
                        m_parent = new DataSource(Source);
                    }
                    m_parent.FillFromSomeSources(dataSources);
                }
            }
        }

        /// <summary>
        /// Compares effective names, alias first, with the helper's EqualsString; a null argument
        /// gives false.
        /// </summary>
        internal bool EqualsByName(ParsedColumn column)
        {
            if (column == null)
            {
                return false;
            }
            if (Source.EqualsString(this.ColumnName, column.ColumnName))
            {
                return true;
            }
            return false;
        }

        internal bool EqualsByName(SourceColumn column)
        {
            if (column == null)
            {
                return false;
            }
            if (Source.EqualsString(this.ColumnName, column.ColumnName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The names must match; then an unqualified column matches any parent, while a qualified
        /// one matches only when EqualsInSelect accepts the given parent.
        /// </summary>
        internal bool EqualsByFullName(SourceColumn column, ObjectName parent)
        {
            if (column == null)
            {
                return false;
            }
            if (Source.EqualsString(this.ColumnName, column.ColumnName))
            {
                if (IsScriptParentNameNullOrEmpty || m_scriptParentName.EqualsInSelect(parent, Source))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as the SourceColumn overload, using the other column's script qualifier, which
        /// may itself be null or empty.
        /// </summary>
        internal bool EqualsByFullName(ParsedColumn column)
        {
            if (column == null)
            {
                return false;
            }
            if (Source.EqualsString(this.ColumnName, column.ColumnName))
            {
                if (IsScriptParentNameNullOrEmpty || this.m_scriptParentName.EqualsInSelect(column.m_scriptParentName, Source))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }

    internal class ValueColumn : ParsedColumn
    {
        private readonly int m_value;

        public ValueColumn(MetadataHelper source)
            : base(source)
        {
        }

        public ValueColumn(Token parentName, MetadataHelper source)
            : base(parentName, source)
        {
        }

        /// <summary>
        /// The name is "NumberedColumn_" plus id, then "_" plus the hash of that text: id 3 gives
        /// NumberedColumn_3_ followed by the hash of "NumberedColumn_3". It is stored as the alias,
        /// so the parsed name and the qualifier stay unset.
        /// </summary>
        public ValueColumn(MetadataHelper source, int value, int id, Token columnToken)
            : base(source)
        {
            m_value = value;
            string parentName = "NumberedColumn_" + id;
            this.ColumnName = parentName + "_" + parentName.GetHashCode();
            this.m_columnToken = columnToken;
        }

        internal int Value
        {
            get { return m_value; }
        }
    }

    /// <summary>
    /// The variable name is stored as the alias and no qualifier is set, so IsEmptyParentName is
    /// true for this column.
    /// </summary>
    internal class VariableColumn : ParsedColumn
    {
        public VariableColumn(MetadataHelper source, string variableName, SelsaRen.Common.GrammarParser.Tokens.Token columnToken)
            : base(source)
        {
            this.ColumnName = variableName;
            this.m_columnToken = columnToken;
        }
    }
}
