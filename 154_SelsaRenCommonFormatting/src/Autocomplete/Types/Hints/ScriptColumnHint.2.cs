using System.Collections.Generic;

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{

    /// <summary>
    /// Script column.
    /// </summary>
    internal class ScriptColumnHint: BaseHint, IColumnHint
    {
        #region Private members

        /// <summary>
        /// The column.
        /// </summary>
        private readonly BaseScriptObject.BaseColumn m_column;

        /// <summary>
        /// The parent.
        /// </summary>
        private readonly BaseScriptObject m_parentName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptColumnHint"/> class. 
        /// </summary>
        /// <param name="column">
        /// The column.
        /// </param>
        /// <param name="parentName">
        /// The parent object.
        /// </param>
        /// <param name="dataSource">
        /// The data Source.
        /// </param>
        /// <param name="parent">
        /// The parent.
        /// </param>
        public ScriptColumnHint
            (BaseScriptObject.BaseColumn column, BaseScriptObject parentName,
            HintDataSource dataSource, IHint parent) :
            base(HintType.Column, dataSource, parent)
        {
            m_parentName = parentName;
            m_column = column;
        }

        #endregion

        #region Public properties

        public override string DisplayName
        {
            get
            {
                // The column is both shown and inserted by its plain name; its type appears as the
                // description.
                return m_column.Name;
            }
        }

        public override string Description
        {
            get
            {
                return m_column.ColumnType;
            }
        }

        public override bool HasChilds
        {
            get
            {
                return false;
            }
        }

        public override bool ShowScript
        {
            get
            {
                return false;
            }
        }

        public override string FullDescription
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Gets the column name.
        /// </summary>
        /// <param name="inputName">The column name, that was entered from keyboard.</param>
        /// <param name="ignoreCase">Ignore case</param>
        /// <returns>The full object name</returns>
        public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
        {
            // With a parent hint the full name is built from the parent's parts plus the column,
            // then the parts the user already typed are stripped so they are not inserted twice.
            if (Parent != null)
            {
                ObjectNamePart[] parts;
                ObjectName tableName = ((BaseHint)Parent).GetFullName(out parts);

                List<ObjectNamePart> newParts = new List<ObjectNamePart>(parts);
                // The part list must grow by Column to stay aligned with the ColumnName set below;
                // RemoveEnteredParts relies on the two agreeing.
                newParts.Add(ObjectNamePart.Column);

                tableName.ColumnName = m_column.Name;

                ObjectNameHelper.RemoveEnteredParts(tableName, newParts.ToArray(), inputName, ignoreCase);
                return tableName;
            }
            else
            {
                return GetFullName(inputName, ignoreCase);
            }
        }
        #endregion

        #region Internal properties
        internal override bool IsAllowedQuoteName
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Internal methods

        internal override void LoadSubItems()
        {
        }
        #endregion

        #region IColumnHint Members

        /// <summary>
        /// Gest a value indicating if this column hint is generated form script
        /// </summary>
        public bool FromScript
        {
            // Always true: these columns come from objects declared in the script, not from
            // database metadata.
            get { return true; }
        }

        /// <summary>
        /// Gets the object name for table or view that this column belongs.
        /// </summary>
        public ObjectName TableName
        {
            get
            {
                ObjectName result = new ObjectName
                {
                    Name = m_parentName.Name,
                    SchemaName = m_parentName.SchemaName,
                    DatabaseName = m_parentName.DatabaseName
                };
                // The name is quoted here so callers get a form ready to insert.
                result.QuoteIfNeeded();
                return result;
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Gets a value indicating whether <i>value</i> matching this 
        /// <see cref="ScriptObject"/>.
        /// </summary>
        /// <param name="partialName">The string object to be matched.</param>
        /// <param name="isQuotedName">True if partial name is quoted</param>
        /// <returns>
        /// True if any object contained in <i>value</i> matches this 
        /// <see cref="ScriptObject"/>.
        /// </returns>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            // Column matching always ignores case, whatever the database collation.
            return CheckOnPartialName(m_column.Name, partialName, true, isQuotedName);
        }
        /// <summary>
        /// Checks whether the input name matches this hint.
        /// </summary>
        /// <param name="name">The input object.</param>
        /// <returns>
        /// True if the input name matches.
        /// </returns>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            // The typed qualifier must name this column's owner: database, then schema, then
            // object name, with all three required to pass.
            bool caseInsensitive = CommonHelper.IsCaseInsensitiveDb(m_parentName.DbDescription);
            if (!CheckDatabaseName(m_parentName.DatabaseName, name))
                return false;
            if (!CheckSchemaName(m_parentName.SchemaName, caseInsensitive, name))
                return false;
            if (!CheckName(m_parentName.Name, name, caseInsensitive))
                return false;
            return true;
        }
        #endregion
    }
}
