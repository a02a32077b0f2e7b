namespace SelsaRen.Common.Formatting.Helpers
{
  using System.Collections.Generic;
  using SelsaRen.Common.Formatting.Autocomplete.Types;
  using SelsaRen.Common.Formatting.SyntaxHighlighting;
  using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

  /// <summary>
  /// Supplies database descriptions, scripting objects, variables and object metadata to
  /// autocomplete.
  /// </summary>
  internal interface IMetadataProvider
  {
    /// <summary>
    /// Provide a DbDescription object describing db and providing filtered special objects. db can be tempdb - it depends on temporary tepletons.
    /// </summary>
    DbDescription GetDbDescription(DbDescription dbDescription, string database);
    /// <summary>
    /// Provide a Scripting object for a linked server and database. This object should be casheble.
    /// </summary>
    Scripting GetLinkedServerScripting(string serverName, string databaseName, DbDescription dbDescription);
    /// <summary>
    /// Provide a Scripting object describing server, database an object. This object should be casheble.
    /// </summary>
    Scripting GetScripting(ObjectName objectName, DbDescription dbDescription);
    /// <summary>
    /// Provide a Scripting object for server and database. This object should be casheble.
    /// </summary>
    Scripting GetScripting(DbDescription dbDescription, string databaseName);
    /// <summary>
    /// Provide a list of variables for location.
    /// </summary>
    List<Autocomplete.Types.Variable> GetVariables(Location location);
    /// <summary>
    /// Load metadata for object
    /// </summary>
    void LoadObjectMetadata(SqlObject sqlObject, Scripting scripting);
  }
}
