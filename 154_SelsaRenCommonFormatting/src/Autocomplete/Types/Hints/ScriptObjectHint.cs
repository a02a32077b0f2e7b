/*
 * Wraps a ScriptObject parsed from script text as a hint, with HintStyle set to HintFromScript.
 * The type, names, columns, parameters and script text all come from that object. LoadSubItems
 * creates ScriptColumnHint children and then ScriptParameterHint children, and the
 * ColumnHintsFilter narrows columns for columned types. When metadata is available, name matching
 * hides objects from other databases unless a database is typed.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
  class ScriptObjectHint : BaseHint
  {
    readonly ColumnHintsFilter m_columnHintsFilter;
    internal ScriptObjectHint(ScriptObject scriptObject, HintDataSource hintDataSource, IHint parent)
      : base(scriptObject.Type, hintDataSource, parent)
    {
      ScriptObject = scriptObject;
      this.HintStyle = HintStyle.HintFromScript;
      m_columnHintsFilter = new ColumnHintsFilter(this);
    }

    public override string Description => ScriptObject.SchemaName;

    public override string DisplayName => ScriptObject.Name;

    public override string FullDescription => string.Empty;

    /// <summary>
    /// Children that are already loaded answer first. Before loading, the presence of any columns
    /// or parameters decides. Views always report children, even when they have no columns.
    /// </summary>
    public override bool HasChilds
    {
      get
      {
        if (Childs != null && Childs.Count > 0)
          return true;

        if (ScriptObject.Columns.Count > 0 || ScriptObject.Parameters.Count > 0)
          return true;

        if (ScriptObject.Type == HintType.View)
          return true;

        return false;
      }
    }

    public override bool HasChildsFiltered => m_columnHintsFilter.IsFiltered;

    /// <summary>
    /// This is true when the script object has at least one parameter.
    /// </summary>
    internal bool HasParameters
    {
      get
      {
        if (ScriptObject.Parameters.Count > 0)
          return true;

        return false;
      }
    }

    internal override bool IsAllowedQuoteName => true;

    public override string ObjectScript => ScriptObject.Script;

    public ScriptObject ScriptObject { get; }

    /// <summary>
    /// When no database is typed and a metadata source exists, a hint whose database name differs,
    /// compared ignoring case, is hidden. A null metadata description hides every hint. Without
    /// metadata this step is skipped.
    /// </summary>
    internal override bool CheckOnObjectName(ObjectName name)
    {
      if (string.IsNullOrEmpty(name.DatabaseName))
      {
        IMetadataHintDataSource metadataDataSource = DataSource as IMetadataHintDataSource;
        Refactoring.Helpers.MetadataHelper metadata = (metadataDataSource == null) ? null : metadataDataSource.Metadata;
        if (metadata != null)
        {
          DbDescription dbDescription = metadata.Description;
          if (dbDescription != null)
          {
            //if we do not have database specified if selected hint is from anohter database return false to skip from showing in list
            if (!string.Equals(ScriptObject.DatabaseName, dbDescription.Name, System.StringComparison.OrdinalIgnoreCase))
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
      }

      // As with ObjectHint, only a qualifier prefix with an empty Name matches, and the database
      // and schema must agree.
      return string.IsNullOrEmpty(name.Name)
          && CheckDatabaseName(ScriptObject.DatabaseName, name)
          && CheckSchemaName(ScriptObject.SchemaName, CommonHelper.IsCaseInsensitiveDb(ScriptObject.DbDescription), name);
    }

    internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
    {
      return CheckOnPartialName(ScriptObject.Name, partialName, CommonHelper.IsCaseInsensitiveDb(ScriptObject.DbDescription), isQuotedName);
    }

    internal override bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
    {
      return ObjectHint.IsColumnedHint(HintType)
          ? m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName)
          : isParentChecked;
    }


    internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
    {
      return GetObjectComparerForChild(hintCollection);
    }

    /// <summary>
    /// Four parts are always reported. The server name is filled only when the script object has a
    /// DbDescription, and otherwise it stays unset.
    /// </summary>
    internal override ObjectName GetFullName(out ObjectNamePart[] parts)
    {
      ObjectName name = new ObjectName();
      name.Name = ScriptObject.Name;
      name.SchemaName = ScriptObject.SchemaName;
      name.DatabaseName = ScriptObject.DatabaseName;

      parts = new ObjectNamePart[] { ObjectNamePart.Server, ObjectNamePart.Database, ObjectNamePart.Schema, ObjectNamePart.Name };
      //we do need to fill server name since we do not have access to server informations when we are using metadata autocomplete
      if (ScriptObject.DbDescription != null)
      {
        name.ServerName = ScriptObject.DbDescription.ServerName;
      }
      return name;
    }

    /// <summary>
    /// This follows the same rules as ObjectHint.GetObjectComparerForChild. It returns null when
    /// either column list option is off, and a HintComparer otherwise.
    /// </summary>
    internal static IComparer<IHint> GetObjectComparerForChild(HintCollection hintCollection)
    {
      if (hintCollection != null && hintCollection.Autocomplete != null)
      {
        if (!hintCollection.Autocomplete.Options.ShowColumnMemberLists
            || !hintCollection.Autocomplete.Options.ShowSortedColumnList)
          return null;
      }
      return new HintComparer(true);
    }

    internal override void LoadSubItems()
    {
      // Data types get no children even if they have columns or parameters.
      if (ScriptObject.Type == HintType.DataType)
        return;

      foreach (BaseScriptObject.BaseColumn column in ScriptObject.Columns)
      {
        Childs.Add(new ScriptColumnHint(column, ScriptObject, DataSource, this));
      }
      foreach (BaseScriptObject.BaseColumn parameter in ScriptObject.Parameters)
      {
        Childs.Add(new ScriptParameterHint(parameter, ScriptObject, DataSource, this));
      }
    }
    
  }
}
