using SelsaRen.Comply.Shared.Types;
using System.Data.SqlClient;

namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    /// <summary>
    /// Internal class that wraps its entity in the right way. 
    /// </summary>
    internal class EntityWrapper
    {
        /// <summary>
        /// IsDeleted starts false and is changed only from inside the assembly.
        /// </summary>
        public EntityWrapper(IBaseEntity item, bool isNew)
        {
            Item = item;
            IsNew = isNew;
        }

        /// <summary>
        /// True in case when entity is new.
        /// </summary>
        public bool IsNew { get; internal set; }

        /// <summary>
        /// Entity is attempted to be deleted
        /// </summary>
        public bool IsDeleted { get; internal set; }

        /// <summary>
        /// The wrapped entity.
        /// </summary>
        public IBaseEntity Item { get; private set; }
    }
}
