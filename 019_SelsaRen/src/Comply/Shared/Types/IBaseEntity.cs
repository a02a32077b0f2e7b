/*
 * Members every entity must expose: dirty and deleted flags, row hash, time and version values, an
 * object ID and a Guid surrogate ID, and a ManagerContext.
 */
using SelsaRen.Comply.Shared.Security;
using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Types
{
    public interface IBaseEntity
    {
        bool IsDirty { get; set; }
        byte[] RowHash { get; set; }
        DateTimeOffset RowTime { get; set; }
        Byte[] RowVersion { get; set; }
        object ObjectID { get; set; }
        Guid SurrogateId { get; set; }
        bool Deleted { get; set; }
        /// <summary>
        /// Read-only, unlike the other row members.
        /// </summary>
        string TableName { get; }
        ManagerContext ManagerContext { get; set; }

        /// <summary>
        /// Full and short property lists, returned as ComplyValue items.
        /// </summary>
        List<ComplyValue> GetProperties();
        List<ComplyValue> GetShortListProperties();
    }
}
