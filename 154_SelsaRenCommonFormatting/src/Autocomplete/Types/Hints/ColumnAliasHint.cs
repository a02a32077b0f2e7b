using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Represents a hint in <see cref="HintType.Column"/> section.
    /// </summary>
    internal class ColumnAliasHint : BaseHint, IColumnAliasHint
    {
        #region Fields

        /// <summary>
        /// name of the column alias
        /// </summary>
        private readonly string m_name;

        /// <summary>
        /// Indicates column ExtendedProperty description
        /// </summary>
        private string m_extendedPropertyDescription;

        #endregion//Fields

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="hintType"> type of the hint, <see cref="HintType"/></param>
        /// <param name="dataSource">hint data source</param>
        /// <param name="parent">parent hint</param>
        /// <param name="name">hint name</param>
        /// <param name="parentName">parent object name</param>
        /// <param name="dbDescription">database description</param>
        internal ColumnAliasHint(HintType hintType, HintDataSource dataSource, IHint parent, string name, ObjectName parentName, DbDescription dbDescription)
            : base(hintType, dataSource, parent)
        {
            // Brackets or double quotes, and single-quoted aliases, are stripped. DisplayName and
            // partial-name matching therefore see the bare name.
            m_name = Unquote(name);
            ParentName = parentName;
            DbDescription = dbDescription;
            Description = AutocompleteResource.COLUMN_UNKNOWN_TYPE;
        }

        /// <summary>
        /// Takes name, type, column and scripting straight from the ColumnItem. The name is not
        /// unquoted on this path.
        /// </summary>
        internal ColumnAliasHint(HintType hintType, HintDataSource dataSource, IHint parent, ColumnItem column, ObjectName parentName, DbDescription dbDescription)
            : base(hintType, dataSource, parent)
        {
            m_name = column.Name;
            Description = column.ColumnType;

            SqlColumn = column.SqlColumn;
            Scripting = column.Scripting;

            ParentName = parentName;
            DbDescription = dbDescription;
        }

        internal ColumnAliasHint(HintType hintType, HintDataSource dataSource, IHint parent, string name, string description, ObjectName parentName, DbDescription dbDescription, SqlColumn sqlColumn, Scripting.Scripting scripting)
            : base(hintType, dataSource, parent)
        {
            m_name = Unquote(name);
            Description = description;
            ParentName = parentName;
            DbDescription = dbDescription;
            SqlColumn = sqlColumn;
            Scripting = scripting;
        }

        #endregion//Constructor

        #region Private methods

        /// <summary>
        /// removes surrounding quotes, first quote (single or double) from the string
        /// </summary>
        /// <param name="alias">string</param>
        /// <returns>unquoted string</returns>
        private static string Unquote(string alias)
        {
            string unquoted = alias;
            // Both checks run in turn. A name starting with a single quote is handled by the
            // second branch, and that result is the one returned.
            if (alias.StartsWith("[", StringComparison.OrdinalIgnoreCase) || alias.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
            {
                unquoted = StringHelper.UnquoteObjectName(alias);
            }
            if(alias.StartsWith("'", StringComparison.OrdinalIgnoreCase))
            {
                unquoted = StringHelper.ExtractQuoteString(alias);
            }

            return unquoted;
        }

        #endregion//Private methods

        #region Non Public Methods and Properties

        /// <summary>
        /// Gets database description <see cref="DbDescription"/>
        /// </summary>
        internal DbDescription DbDescription { get; }

        /// <summary>
        /// Gets SqlColumn <see cref="SqlColumn"/>
        /// </summary>
        internal SqlColumn SqlColumn { get; }

        /// <summary>
        /// <value>true</value>if quote is allowed in hints names.
        /// </summary>
        internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }

        /// <summary>
        /// Gets scripting object <see cref="Scripting"/>
        /// </summary>
        public Scripting.Scripting Scripting { get; }

        /// <summary>
        /// Gets column wit its name
        /// </summary>
        /// <param name="inputName"> column name entered by user</param>
        /// <param name="ignoreCase">is column name case insensitive</param>
        /// <returns>column full name</returns>
        public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
        {
            if (Parent != null)
            {
                // The parent must be a BaseHint, or this cast throws. Its name parts come first,
                // and Column is appended as the last part.
                var nameParts = ((BaseHint)Parent).GetFullName(out var parts);
                var colParts = new ObjectNamePart[parts.Length + 1];
                parts.CopyTo(colParts, 0);
                colParts[parts.Length] = ObjectNamePart.Column;

                nameParts.ColumnName = m_name;
                ObjectNameHelper.RemoveEnteredParts(nameParts, colParts, inputName, ignoreCase);

                return nameParts;
            }
            // Without a parent, the alias falls back to a single-part name.
            return GetFullName(inputName, ignoreCase);
        }

        /// <summary>
        /// Gets parent object name
        /// </summary>
        public ObjectName ParentName { get; }
        #endregion

        #region IColumnAliasHint

        /// <summary>
        /// Gets column description
        /// </summary>
        public override string Description { get; }

        /// <summary>
        /// Gets hint display name
        /// </summary>
        public override string DisplayName
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets detailed description if the item
        /// </summary>
        public override string FullDescription
        {
            get
            {
                // Only hints created with a SqlColumn have extended properties. Others always show
                // an empty description.
                if (SqlColumn != null)
                {
                    // A missing description is not cached. Later reads retry the load and return
                    // an empty string until a description exists.
                    if (m_extendedPropertyDescription == null)
                    {
                        //Load only after the user click on the column
                        ReloadOnDemandHelper.LoadDescriptions(Scripting);

                        var description = SqlObjectHelper.GetDescription(SqlColumn);

                        if (description == null)
                        {
                            return base.FullDescription;
                        }

                        m_extendedPropertyDescription = description;
                    }

                    return m_extendedPropertyDescription;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the column is derrived from script or from server 
        /// </summary>
        public bool FromScript
        {
            get { return true; }
        }

        /// <summary>
        /// Returns a value that indicates whether hint has child hints
        /// </summary>
        public override bool HasChilds
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value that indicates whether script is shown
        /// </summary>
        public override bool ShowScript
        {
            get { return false; }
        }

        /// <summary>
        /// Gets table name for column
        /// </summary>
        public ObjectName TableName
        {
            get { return ParentName; }
        }

        /// <summary>
        /// Checks whether object is equal to this hint
        /// </summary>
        /// <param name="inName">name</param>
        /// <returns>true if object is same as this hint</returns>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            // Matches on the parent object's name and schema, not on the alias itself. Server and
            // database are checked against DbDescription.
            return ParentName != null && (
                BaseHint.CheckServerName(DbDescription, inName)          &&
                BaseHint.CheckDatabaseName(DbDescription, inName)        &&
                BaseHint.CheckSchemaName(DbDescription, ParentName, inName)        &&
                BaseHint.CheckName(DbDescription, ParentName, inName));
        }

        /// <summary>
        /// Determines if hint has given partial name
        /// </summary>
        /// <param name="partialName">partial name</param>
        /// <param name="isQuotedName">indicated whether partial name is adequately quoted value for full name</param>
        /// <returns>returns true if hint has given partial name</returns>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            // Alias matching is always case-insensitive.
            return CheckOnPartialName(m_name, partialName, true, isQuotedName);
        }

        /// <summary>
        /// Subitems are not loaded because hint column does not have subitems
        /// </summary>
        internal override void LoadSubItems()
        {
            // E.g. suppresed by an empty implementation.
        }

        #endregion IColumnAliasHint
    }
}
