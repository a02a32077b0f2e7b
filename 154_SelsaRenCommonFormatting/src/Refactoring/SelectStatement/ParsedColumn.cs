using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
using ParsedTreeHelper = SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper;

namespace SelsaRen.Common.Formatting.Refactoring.SelectStatement
{
    /// <summary>
    /// Base class that represents column from db or any other place in script
    /// </summary>
    internal class ParsedColumn
    {
        #region Members fields

        private string m_columnAlias;

        protected Token m_columnToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ParsedColumn"/> class.
        /// Empty constructor for make referenced type
        /// </summary>
        public ParsedColumn(Helpers.MetadataHelper source)
        {
            Source = source;
            IsSourceColumn = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ParsedColumn"/> class.
        /// </summary>
        /// <param name="parentName">Name of the parent.</param>
        public ParsedColumn(Token parentName, Helpers.MetadataHelper source) : this(source)
        {
            SetParentColumnName(parentName);
        }

        #endregion Members fields

        #region Properties

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        internal string ColumnName
        {
            // An explicit alias takes precedence; without one the referenced column name is used.
            get => m_columnAlias ?? ParentColumn;
            set => m_columnAlias = value;
        }

        /// <summary>
        /// Gets the columnt expression token
        /// </summary>
        public Token ColumnToken => m_columnToken;

        /// <summary>
        /// Gets a value indicating whether [is empty parent name].
        /// </summary>
        /// <value><c>true</c> if [is empty parent name]; otherwise, <c>false</c>.</value>
        internal bool IsEmptyParentName
        {
            get
            {
                if (string.IsNullOrEmpty(ParentName?.Name))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The flag indicates that column is rowguid column ($guid ot ROWGUIDCOL)
        /// </summary>
        internal bool IsRowGuidCol { get; set; }

        /// <summary>
        /// Gets a value indicating whether [is script parent name null or empty].
        /// </summary>
        /// <value><c>true</c> if [is script parent name null or empty]; otherwise, <c>false</c>.</value>
        private bool IsScriptParentNameNullOrEmpty
        {
            get
            {
                // A parent name made only of an empty name part counts as no qualifier, so the
                // column matches any source.
                return (ParentName == null || (ParentName.HasOnlyName && string.IsNullOrEmpty(ParentName.Name)));
            }
        }

        /// <summary>
        /// Represents is column a real database column (table, view)
        /// </summary>
        internal bool IsSourceColumn { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is star.
        /// </summary>
        /// <value><c>true</c> if this instance is star; otherwise, <c>false</c>.</value>
        internal bool IsStar
        {
            get
            {
                // Only the bare "*" counts as star; a qualified one like t.* still has "*" as its
                // last part.
                if (string.IsNullOrEmpty(ParentColumn))
                {
                    return false;
                }
                if (ParentColumn.Equals("*"))
                {
                    return true;
                }
                return false;

            }
        }

        /// <summary>
        /// Gets or sets the source or object that columns belongs.
        /// </summary>
        /// <value>The source.</value>
        internal DataSource Parent { get; set; }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        internal string ParentColumn { get; private set; }

        internal ObjectName ParentName { get; set; }

        /// <summary>
        /// Gets or sets of level in which SelectStatement is defined.
        /// </summary>
        internal long SelectLevel { get; set; }

		internal Helpers.MetadataHelper Source { get; }
        #endregion //Properties

        #region Internal methods
        /// <summary>
        /// Determines whether this instance and the specified column have the same values The full name of
        /// the column is evaluated
        /// parent.object.database.server.columnName
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>
        /// 	<c>true</c> if [is equals by full name] [the specified column]; otherwise, <c>false</c>.
        /// </returns>
        internal bool EqualsByFullName(SourceColumn column, ObjectName parent)
        {
            if (column == null)
            {
                return false;
            }

            // 1. parent.columnName == column : parent can be dataSource.name or dataSource.alias
            if (Source.EqualsString(ColumnName, column.ColumnName))
            {
                // An unqualified column matches by name alone; a qualified one must also match the
                // given parent name or alias.
                if (IsScriptParentNameNullOrEmpty || ParentName.EqualsInSelect(parent, Source))
                {
                    return true;
                }
            }

            return false;
        }

        internal bool EqualsByFullName(ParsedColumn column)
        {
            if (column == null)
            {
                return false;
            }

            // 1. parent.columnName == column : parent can be dataSource.name or dataSource.alias
            if (Source.EqualsString(ColumnName, column.ColumnName))
            {
                if (IsScriptParentNameNullOrEmpty || ParentName.EqualsInSelect(column.ParentName, Source))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether this instance and the specified column have the same name 
        /// The only name of the column is evaluated
        /// parent.object.database.server.columnName
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>
        /// 	<c>true</c> if [is equals by full name] [the specified column object]; otherwise, <c>false</c>.
        /// </returns>
        internal bool EqualsByName(ParsedColumn column)
        {
            if (column == null)
            {
                return false;
            }

            // 1. columnName == column
            if (Source.EqualsString(ColumnName, column.ColumnName))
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

            // 1. columnName == column
            if (Source.EqualsString(ColumnName, column.ColumnName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds parent data source from data sources array
        /// </summary>
        /// <param name="dataSources"></param>
        internal void FillParentFromSources(DataSourceArray dataSources)
        {
            // With no sources Parent is left unchanged; with several, the combined source is
            // reused if Parent already exists.
            if (dataSources.Count > 0)
            {
                // One data source
                if (dataSources.Count == 1)
                {
                    Parent = dataSources[0];
                }
                else
                {
                    // Create Parent from data sources
                    if (Parent == null)
                    {
                        Parent = new DataSource(Source);
                    }
                    // Calling this twice on the same Parent appends the sources again to its name
                    // and aliases.
                    Parent.FillFromSomeSources(dataSources);
                }
            }
        }

        /// <summary>
        /// Sets column expression assigned to the column (f.e. a.[Name] AS [ColAlias])
        /// </summary>
        /// <param name="inColumnToken"></param>
        internal void SetColumnExpression(Token inColumnToken)
        {
            m_columnToken = inColumnToken;
        }

        /// <summary>
        /// Sets parsed column parenting column name (name, o.name, db.o.name, [server].[db].[o].[name])
        /// </summary>
        /// <param name="inColumnToken"></param>
        internal void SetParentColumnName(Token inColumnToken)
        {
            var on = ObjectName.GetObjectName(inColumnToken);

            // Row guid references are detected by name first and then confirmed on the leftmost
            // real token, so a quoted identifier with the same text is not taken for the keyword.
            if (Source.EqualsString(on.Name, "ROWGUIDCOL") || Source.EqualsString(on.Name, "$ROWGUID"))
            {
                Token columnToken = null;

                var ntt = inColumnToken as NonterminalToken;
                if (ntt != null)
                {
                    if (inColumnToken.Symbol.Index != (int)Symbols.rowguidcol)
                    {
                        var s = new List<int> { (int)Symbols.rowguidcol };
                        var r = ParsedTreeHelper.FindTokens(ntt, s, null, s);
                        if (r.Count > 0)
                        {
                            // The last match found is used when the expression contains several
                            // row guid nodes.
                            columnToken = r[r.Count - 1];
                        }
                    }
                    else
                    {
                        columnToken = inColumnToken;
                    }

                    // Throws InvalidCastException if the token found is a terminal rather than a
                    // nonterminal.
                    columnToken = ((NonterminalToken)columnToken)?.LeftmostTerminalNonComment;
                }
                else
                {
                    columnToken = inColumnToken;
                }

                if (columnToken != null)
                {
                    if (Source.EqualsString(columnToken.Text, "ROWGUIDCOL") || Source.EqualsString(columnToken.Text, "$ROWGUID"))
                    {
                        // The synthetic name, for example "ROWGUIDCOL_" followed by the string
                        // hash, keeps row guid columns from matching real columns by name; string
                        // hashes can differ between processes.
                        ParentColumn = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", on.Name, on.Name.GetHashCode());
                        on.MoveRight();
                        ParentName = on;
                        m_columnToken = inColumnToken;

                        IsRowGuidCol = true;
                        return;
                    }
                }
            }

            ParentColumn = on.Name;
            // After the last name part is taken as the column, the remaining parts shift right to
            // form the qualifier, so o.name gives column name with parent o.
            on.MoveRight();
            ParentName = on;
            m_columnToken = inColumnToken;
        }

        #endregion Internal methods
    }

    /// <summary>
    /// Represents column with number that has not been proper assigned name (example: select 69 from table)
    /// </summary>
    internal class ValueColumn : ParsedColumn
    {
        /// <summary>
        /// Represents indefined value column
        /// </summary>
        /// <param name="source"></param>
        public ValueColumn(Helpers.MetadataHelper source) : base(source)
        {
        }

        /// <summary>
        /// Represents indefined value column
        /// </summary>
        /// <param name="parentName"></param>
        /// <param name="source"></param>
        public ValueColumn(Token parentName, Helpers.MetadataHelper source) : base(parentName, source)
        {
        }

        /// <summary>
        /// Represents value column with specified name
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        /// <param name="id"></param>
        /// <param name="columnToken"></param>
        public ValueColumn(Helpers.MetadataHelper source, int value, int id, Token columnToken) : base(source)
        {
            Value = value;
            var name = "NumberedColumn_" + id;
            // The name hash is appended to lower the chance of matching a real column; for id 3
            // the name starts with "NumberedColumn_3_".
            ColumnName = name + "_" + name.GetHashCode();
            m_columnToken = columnToken;
        }
        internal int Value { get; }
    }

    /// <summary>
    /// Columns wich is variable
    /// </summary>
    internal class VariableColumn : ParsedColumn
    {
        /// <summary>
        /// Represents indefined value column
        /// </summary>
        /// <param name="source"></param>
        /// <param name="variableName"></param>
        /// <param name="columnToken"></param>
        public VariableColumn(Helpers.MetadataHelper source, string variableName, Token columnToken) : base(source)
        {
            // The variable name is stored as the column alias, so ParentColumn stays null and
            // IsStar is false.
            ColumnName = variableName;
            m_columnToken = columnToken;
        }
    }
}
