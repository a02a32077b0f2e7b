/*
 * A leaf hint for a server-level object whose hint type is chosen by the caller. It matches only
 * completely unqualified input and its full name holds just the object name.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
  class ServerObjectHint : BaseHint
  {
    public ServerObjectHint(Types.HintType type, ISqlObject linkedServer, HintDataSource hintDataSource, IHint parent)
      : base(type, hintDataSource, parent)
    {
      Object = linkedServer;
    }

    public override string Description => string.Empty;

    public override string DisplayName => Object.Name;

    public override bool HasChilds => false;

    internal override bool IsAllowedQuoteName => true;

    internal ISqlObject Object { get; }

    /// <summary>
    /// Every part of the typed name must be empty. Any qualifier, such as "db." or "dbo.", hides
    /// this hint.
    /// </summary>
    internal override bool CheckOnObjectName(ObjectName name)
    {
      return string.IsNullOrEmpty(name.ServerName)
        && string.IsNullOrEmpty(name.DatabaseName)
        && string.IsNullOrEmpty(name.SchemaName)
        && string.IsNullOrEmpty(name.Name);
    }

    internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
    {
      return CheckOnPartialName(DisplayName, partialName, true, isQuotedName);
    }

    internal override void LoadSubItems()
    { }

    /// <summary>
    /// The name holds only Name. The parts array has one element left at the enum's default value.
    /// </summary>
    internal override ObjectName GetFullName(out ObjectNamePart[] parts)
    {
      parts = new ObjectNamePart[1];
      return
        new ObjectName
        {
          Name = Object.Name
        };
    }
  }
}
