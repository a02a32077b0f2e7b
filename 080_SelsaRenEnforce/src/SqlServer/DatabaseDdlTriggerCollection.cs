/*
 * Builds a database's trigger list by wrapping each DDL trigger that the database's scripter
 * reports, keeping that database as Parent.
 */
using SelsaRen.Common.Scripting;

using System.Collections;

namespace SelsaRen.Enforce.SqlServer
{
  public sealed class DatabaseDdlTriggerCollection : SqlObjectsBase<DatabaseDdlTrigger>
  {
    internal DatabaseDdlTriggerCollection(Database db)
    {
      Parent = db;
      foreach (Sql2005DDLTrigger dlt in (IEnumerable)db.Scripter.DDLTriggers)
      {
        this.Add(new DatabaseDdlTrigger(dlt, db));
      }
    }

    public Database Parent { get; }
  }
}
