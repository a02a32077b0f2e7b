using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary> 
    /// Represents a hint in <see cref="HintType.Column"/> section.
    /// </summary>
    internal class ColumnHint : BaseHint, IColumnHint
    {
        #region Fields

        /// <summary>
        /// Indicates scripting object
        /// </summary>
        private readonly Scripting.Scripting m_scripting;

        /// <summary>
        /// Indicates column ExtendedProperty description
        /// </summary>
        private string m_extendedPropertyDescription;

        #endregion//Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="column">Column</param>
        /// <param name="scripting">Scripting</param>
        /// <param name="dbDescription">Database description</param>
        /// <param name="dataSource">Hint data source</param>
        /// <param name="parent">Parent node</param>
        /// <param name="fromScript">Indicates whether the column is derrived from script or from server</param>
        public ColumnHint(SqlColumn column, Scripting.Scripting scripting, DbDescription dbDescription, HintDataSource dataSource, IHint parent, bool fromScript)
            : base(HintType.Column, dataSource, parent)
        {
            Column = column;
            m_scripting = scripting;
            DbDescription = dbDescription;
            FromScript = fromScript;

            string typeName;
            // User-defined type names are unquoted and then quoted again only where needed, so
            // they display consistently. Native types are used as they are.
            if (column.HasUserType)
            {
                var userTypeName = new ObjectName(column.UserTypeName);
                userTypeName.Unqoute();
                userTypeName.QuoteIfNeeded();

                typeName = userTypeName.GetText();
            }
            else
            {
                typeName = column.NativeTypeName;
            }

            // The final false is passed unchanged to BuildTypeStatement.
            Description = column.Formater.BuildTypeStatement(
                typeName, 
                column.Precision, 
                column.Scale, 
                false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="scripting">scripting</param>
        /// <param name="dbDescription">database description</param>
        /// <param name="dataSource">data source</param>
        /// <param name="parent">parent</param>
        /// <param name="fromScript">from script</param>
        /// <param name="tableName">table name</param>
        public ColumnHint(SqlColumn column, Scripting.Scripting scripting, DbDescription dbDescription, HintDataSource dataSource, IHint parent, bool fromScript, ObjectName tableName)
            :this(column, scripting, dbDescription, dataSource, parent, fromScript)
        {
            TableName = tableName;
        }

        #endregion//Constructor

        #region Non Public Methods and Properties

        /// <summary>
        /// Gets column
        /// </summary>
        public SqlColumn Column { get; }

        /// <summary>
        /// Gets database description <see cref="DbDescription"/>
        /// </summary>
        public DbDescription DbDescription { get; }

        /// <summary>
        /// <value>true</value>if quote is allowed in hints names.
        /// </summary>
        internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets isfromscript
        /// </summary>
        public bool FromScript { get; }

        /// <summary>
        /// Gets column with its name
        /// </summary>
        /// <param name="inputName">entered column name</param>
        /// <param name="ignoreCase">is column name is case insensitive</param>
        /// <returns>column full name</returns>
        public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
        {
            if (Parent != null)
            {
                var nameParts = ((BaseHint)Parent).GetFullName(out var parts);
                var colParts = new List<ObjectNamePart>(parts)
                {
	                ObjectNamePart.Column
                };

	            nameParts.ColumnName = Column.Name;

                ObjectNameHelper.RemoveEnteredParts(nameParts, colParts.ToArray(), inputName, ignoreCase);

                return nameParts;
            }

            return GetFullName(inputName, ignoreCase);
        }

        /// <summary>
        /// Gets table name <see cref="ObjectName"/>
        /// </summary>
        public ObjectName TableName { get; }

        #endregion

        #region IColumnHint Members

        /// <summary>
        /// Gets column description
        /// </summary>
        public override string Description { get; }

        /// <summary>
        /// Gets hint display name
        /// </summary>
        public override string DisplayName
        {
            get { return Column.Name; }
        }

        /// <summary>
        /// Gets detailed description if the item
        /// </summary>
        public override string FullDescription
        {
            get
            {
                // Descriptions load lazily, on first read. A null result is not cached, so the
                // next read tries again.
                if (m_extendedPropertyDescription == null)
                {
                    //Load only after the user click on the column
                    ReloadOnDemandHelper.LoadDescriptions(m_scripting);

                    var description = SqlObjectHelper.GetDescription(Column);

                    if (description == null)
                    {
                        return base.FullDescription;
                    }
                    m_extendedPropertyDescription = description;
                }

                return m_extendedPropertyDescription;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether hint has child nodes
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
        /// Checks whether object is equal to this hint
        /// </summary>
        /// <param name="name">object name</param>
        /// <returns>true if object is same as this hint</returns>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            // Columns whose parent is not a SqlObject never match an object name.
            var obj = Column.Parent as SqlObject;

            return obj != null && (
                BaseHint.CheckServerName(DbDescription, name) &&
                BaseHint.CheckDatabaseName(DbDescription, name) &&
                BaseHint.CheckSchemaName(DbDescription, obj, name) &&
                BaseHint.CheckName(DbDescription, obj, name));
        }

        /// <summary>
        /// Checks whether has given partial name
        /// </summary>
        /// <param name="partialName">partial name</param>
        /// <param name="isQuotedName">indicated whether partial name is adequately quoted value for full name</param>
        /// <returns>returns true if has given partial name</returns>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            // Column names are always matched case-insensitively, regardless of the database
            // collation.
            return CheckOnPartialName(Column.Name, partialName, true, isQuotedName);
        }

        /// <summary>
        /// Subitems are not loaded because hint column does not have subitems
        /// </summary>
        internal override void LoadSubItems()
        {
            // E.g. suppresed by an empty implementation.
        }

        #endregion IColumnHint
    }
}
