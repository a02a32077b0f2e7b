/*
 * A leaf hint for one parameter of a script-parsed ScriptObject. Its description is the
 * parameter's type text, and its name checks use the parent object's database, schema and name.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Metadata;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
  class ScriptParameterHint : BaseHint
  {
    private readonly BaseScriptObject.BaseColumn m_parameter;
    private readonly ScriptObject m_parentName;

    public ScriptParameterHint(BaseScriptObject.BaseColumn parameter, ScriptObject parentName, HintDataSource dataSource, IHint parent)
      : base(HintType.Parameter, dataSource, parent)
    {
      m_parameter = parameter;
      m_parentName = parentName;
    }

    public override string Description => m_parameter.ColumnType;

    public override string DisplayName => m_parameter.Name;

    public override string FullDescription => string.Empty;

    public override bool HasChilds => false;

    internal override bool IsAllowedQuoteName => false;

    public override bool ShowScript => false;

    /// <summary>
    /// Case sensitivity follows the parent's DbDescription. The database, schema and name must all
    /// agree, and evaluation stops at the first failure.
    /// </summary>
    internal override bool CheckOnObjectName(ObjectName name)
    {
      bool ignore = CommonHelper.IsCaseInsensitiveDb(m_parentName.DbDescription);
      return 
        CheckDatabaseName(m_parentName.DatabaseName, name)
        && CheckSchemaName(m_parentName.SchemaName, ignore, name)
        && CheckName(m_parentName.Name, name, ignore);
    }

    /// <summary>
    /// Partial-name matching passes true where ObjectHint passes the database flag.
    /// </summary>
    internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
    {
      return CheckOnPartialName(m_parameter.Name, partialName, true, isQuotedName);
    }

    internal override void LoadSubItems()
    { }
  }
}
