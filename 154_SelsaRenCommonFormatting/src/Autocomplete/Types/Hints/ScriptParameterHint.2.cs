/*
 * Wraps one parameter of an object defined in the script as an autocomplete hint with no children
 * and no script. Its display name and description come from the parameter's name and column type.
 * Partial-name matching compares case-insensitively. Object-name matching instead checks the typed
 * qualifier against the owning script object's database, schema and name.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Metadata;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Script parameter.
    /// </summary>
    internal class ScriptParameterHint: BaseHint
    {
        #region Private members

        /// <summary>
        /// The parameter.
        /// </summary>
        private readonly BaseScriptObject.BaseColumn m_parameter;

        /// <summary>
        /// The parent.
        /// </summary>
        private readonly ScriptObject m_parentName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptParameterHint"/> class. 
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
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
        public ScriptParameterHint
            (BaseScriptObject.BaseColumn parameter,
            ScriptObject parentName,
            HintDataSource dataSource, IHint parent) :
            base(HintType.Parameter, dataSource, parent)
        {
            // Despite its name, m_parentName holds the owning ScriptObject itself;
            // CheckOnObjectName later reads its DatabaseName, SchemaName, Name and DbDescription.
            m_parameter = parameter;
            m_parentName = parentName;
        }

        #endregion

        #region Public properties

        public override string DisplayName
        {
            get
            {
                return m_parameter.Name;
            }
        }

        public override string Description
        {
            get
            {
                return m_parameter.ColumnType;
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
        #region Internal properties

        internal override bool IsAllowedQuoteName
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Internal methods

        internal override void LoadSubItems()
        {
        }
        #endregion

        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            // The true argument asks for case-insensitive matching whatever the owning database's
            // setting, unlike CheckOnObjectName, which follows the parent's DbDescription.
            return CheckOnPartialName(m_parameter.Name, partialName, true, isQuotedName);
        }

        /// <summary>
        /// The typed qualifier must match the owning object's database, then schema, then name, and
        /// the first check that fails ends the test with false, so parameters are offered only
        /// after their own object's name.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            // The case rule is taken once from the parent's database description and shared by the
            // schema and name checks; the database check takes no case flag.
            bool caseInsensitive = CommonHelper.IsCaseInsensitiveDb(m_parentName.DbDescription);
            if (!CheckDatabaseName(m_parentName.DatabaseName, name))
                return false;
            if (!CheckSchemaName(m_parentName.SchemaName, caseInsensitive, name))
                return false;
            if (!CheckName(m_parentName.Name, name, caseInsensitive))
                return false;
            return true;
        }
    }
}
