/*
 * A leaf hint for one column of an object parsed from a script (BaseScriptObject) rather than
 * taken from the database model. Its description is the column's type text. Its qualifying names
 * come from the parent script object, and FromScript marks its origin.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
  class ScriptColumnHint : BaseHint, IColumnHint
  {
    private readonly BaseScriptObject.BaseColumn m_column;
    private readonly BaseScriptObject m_parentName;

    public ScriptColumnHint(BaseScriptObject.BaseColumn column, BaseScriptObject parentName, HintDataSource dataSource, IHint parent)
      : base(HintType.Column, dataSource, parent)
    {
      m_parentName = parentName;
      m_column = column;
    }

    internal override bool IsAllowedQuoteName => true;
    public bool FromScript => true;

    /// <summary>
    /// With a parent hint, this takes the parent's full name and parts, appends a Column part and
    /// sets ColumnName. RemoveEnteredParts then strips whatever the input already contains. Without
    /// a parent it uses the base GetFullName(inputName, ignoreCase).
    /// </summary>
    public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
    {
      if (Parent != null)
      {
        var name = ((BaseHint)Parent).GetFullName(out var parts);
        var fullName = new List<ObjectNamePart>(parts);
        fullName.Add(ObjectNamePart.Column);

        name.ColumnName = m_column.Name;
        ObjectNameHelper.RemoveEnteredParts(name, fullName.ToArray(), inputName, ignoreCase);

        return name;
      }
      return GetFullName(inputName, ignoreCase);
    }
    /// <summary>
    /// A new name is built on each call from the parent's name, schema and database, with no
    /// server, and is quoted where needed.
    /// </summary>
    public ObjectName TableName
    {
      get
      {
        ObjectName tableName = new ObjectName()
        {
          Name = m_parentName.Name,
          SchemaName = m_parentName.SchemaName,
          DatabaseName = m_parentName.DatabaseName
        };
        tableName.QuoteIfNeeded();

        return tableName;
      }
    }

    public override string Description
    {
      get
      {
        return m_column.ColumnType;
      }
    }

    public override string DisplayName
    {
      get
      {
        return m_column.Name;
      }
    }

    public override string FullDescription
    {
      get
      {
        return string.Empty;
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

    /// <summary>
    /// The typed qualifier must match the parent's database, schema and name. Case handling follows
    /// the parent's DbDescription.
    /// </summary>
    internal override bool CheckOnObjectName(ObjectName name)
    {
      bool ignore = CommonHelper.IsCaseInsensitiveDb(m_parentName.DbDescription);
      return CheckDatabaseName(m_parentName.DatabaseName, name)
          && CheckSchemaName(m_parentName.SchemaName, ignore, name)
          && CheckName(m_parentName.Name, name, ignore);
    }

    /// <summary>
    /// This passes true where ObjectHint passes the database's case-insensitivity flag.
    /// </summary>
    internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
    {
      return CheckOnPartialName(m_column.Name, partialName, true, isQuotedName);
    }

    internal override void LoadSubItems()
    { }
  }
}
