using System;
using System.Collections.Generic;

using SelsaRen.Audit.Shared.Security;

namespace SelsaRen.Audit.Shared.Types
{
  /// <summary>
  /// Base entity interface
  /// </summary>
  public interface IBaseEntity
  {
    bool Deleted { get; set; }
    bool IsDirty { get; set; }
    ManagerContext ManagerContext { get; set; }
    /// <summary>
    /// Typed as object so each entity can use its own key type.
    /// </summary>
    object ObjectID { get; set; }
    byte[] RowHash { get; set; }
    DateTimeOffset RowTime { get; set; }
    byte[] RowVersion { get; set; }

    /// <summary>
    /// Key used to virtualize and uniquely identify instances via Guid
    /// </summary>
    Guid SurrogateId { get; set; }

    /// <summary>
    /// Get-only, so the table name comes from the implementing type and cannot be set by callers.
    /// </summary>
    string TableName { get; }

    /// <summary>
    /// GetShortListProperties returns a separate list, so it may hold fewer values than this one.
    /// </summary>
    List<ComplyValue> GetProperties();
    List<ComplyValue> GetShortListProperties();
  }
}
