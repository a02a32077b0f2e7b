using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Entity in database
    /// </summary>
    public interface IBaseEntity
    {
        bool IsDirty { get; set; }
        byte[] RowHash { get; set; }
        DateTimeOffset RowTime { get; set; }
        byte[] RowVersion { get; set; }
        /// <summary>
        /// Typed as object, so callers must cast to the concrete key type before comparing.
        /// </summary>
        object ObjectID { get; set; }
        Guid SurrogateId { get; set; }
        bool Deleted { get; set; }
        string TableName { get; }
        ManagerContext ManagerContext { get; set; }

        /// <summary>
        /// Each call returns a separate list; GetShortListProperties is for short views,
        /// GetProperties for the full set.
        /// </summary>
        List<ComplyValue> GetProperties();
        List<ComplyValue> GetShortListProperties();
    }


    /// <summary>
    /// Representation of entity that is used in lookup tables 
    /// therefore is must provide display value as well as key value for under-the-hood operations
    /// </summary>
    public interface ILookupEntity
    {

        string Value { get; }


    }

    /// <summary>
    /// Representation of entity that is used in lookup tables 
    /// therefore is must provide display value as well as key value for under-the-hood operations
    /// </summary>
    public interface ILookupEntityGeneric<TValue> : ILookupEntity
    {
        /// <summary>
        /// Key used under the hood, while Value from the base interface is the text shown to users.
        /// </summary>
        TValue LookupValue { get; set; }
    }



}
