/*
 * A column hint for a SqlColumn of a database object, carrying its Scripting source and database
 * description. The constructor precomputes a type statement to use as the description, while
 * DisplayName is read from the column each time. FullDescription loads the extended-property
 * description on first use and caches it. CheckOnObjectName matches a typed qualifier against the
 * column's parent object.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class ColumnHint : BaseHint, IColumnHint
    {
        private readonly SqlColumn m_column;
        private readonly Scripting.Scripting m_scripting;
        private readonly DbDescription m_dbDescription;
        private readonly string m_description;
        private readonly bool m_fromScript;
        private readonly ObjectName m_tableName;
        private string m_extendedPropertyDescription;

        public ColumnHint(SqlColumn column, Scripting.Scripting scripting, DbDescription dbDescription, HintDataSource dataSource, IHint parent, bool fromScript)
            : base(HintType.Column, dataSource, parent)
        {
            m_column = column;
            m_scripting = scripting;
            m_dbDescription = dbDescription;
            m_fromScript = fromScript;

            var columnTypeName = string.Empty;
            // A user-defined type name is unquoted and then quoted again only where needed; a
            // native type uses its name directly. The column's formatter then builds the type
            // statement, adding precision and scale.
            if (column.HasUserType)
            {
                var objectName = new ObjectName(column.UserTypeName);
                objectName.Unqoute();
                objectName.QuoteIfNeeded();
                columnTypeName = objectName.GetText();
            }
            else
            {
                columnTypeName = column.NativeTypeName;
            }
            m_description = column.Formater.BuildTypeStatement(columnTypeName, column.Precision, column.Scale, false);
        }
        /// <summary>
        /// Same as the other constructor, but also records the name that TableName returns. Without
        /// this overload, TableName is null.
        /// </summary>
        public ColumnHint(SqlColumn column, Scripting.Scripting scripting, DbDescription dbDescription, HintDataSource dataSource, IHint parent, bool fromScript, ObjectName tableName)
            : this(column, scripting, dbDescription, dataSource, parent, fromScript)
        {
            m_tableName = tableName;
        }

        public override string DisplayName
        {
            get { return Column.Name; }
        }
        public override string Description
        {
            get { return m_description; }
        }

        public override bool HasChilds
        {
            get { return false; }
        }

        public override bool ShowScript
        {
            get { return false; }
        }

        /// <summary>
        /// The description is loaded once and cached. A null result falls back to the base empty
        /// string and is loaded again on the next call.
        /// </summary>
        public override string FullDescription
        {
            get
            {
                if (m_extendedPropertyDescription == null)
                {
                    ReloadOnDemandHelper.LoadDescriptions(m_scripting);
                    if ((m_extendedPropertyDescription = SqlObjectHelper.GetDescription(m_column)) == null)
                        return base.FullDescription;
                }

                return m_extendedPropertyDescription;
            }
        }

        /// <summary>
        /// Starts from the parent's full name and its parts list, appends the Column part and sets
        /// the column's name. The result then goes through RemoveEnteredParts with the typed name.
        /// Without a parent, falls back to the name-only GetFullName.
        /// </summary>
        public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
        {
            if (Parent != null)
            {
                ObjectNamePart[] parts;
                ObjectName fullName = ((BaseHint)(object)Parent).GetFullName(out parts);

                List<ObjectNamePart> objectNameParts = new List<ObjectNamePart>(parts);
                objectNameParts.Add(ObjectNamePart.Column);

                fullName.ColumnName = m_column.Name;

                ObjectNameHelper.RemoveEnteredParts(fullName, objectNameParts.ToArray(), inputName, ignoreCase);

                return fullName;
            }
            else
            {
                return GetFullName(inputName, ignoreCase);
            }
        }

        internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }

        public SqlColumn Column
        {
            get { return m_column; }
        }

        public DbDescription DbDescription
        {
            get { return m_dbDescription; }
        }

        internal override void LoadSubItems()
        {
            //do nothing
        }
        public bool FromScript
        {
            get { return m_fromScript; }
        }

        public ObjectName TableName
        {
            get { return m_tableName; }
        }

        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            return CheckOnPartialName(Column.Name, partialName, true, isQuotedName);
        }

        internal override bool CheckOnObjectName(ObjectName name)
        {
            // A column whose parent is not a SqlObject never matches. Otherwise server, database,
            // schema (SchemaName or Owner) and object name must each match, and an empty typed
            // part matches anything.
            var sqlObject = Column.Parent as SqlObject;
            if (sqlObject == null)
                return false;

            return CheckServerName(this.DbDescription, name) &&
                    CheckDatabaseName(this.DbDescription, name) &&
                    CheckSchemaName(this.DbDescription, sqlObject, name) &&
                    CheckName(this.DbDescription, sqlObject, name);
        }
    }
}
