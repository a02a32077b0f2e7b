using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Class bas class for all entities used by Comply like EventEntity, PackageEntity
    /// </summary>
    /// <typeparam name="T">Type of Id</typeparam>
    [Serializable]
    public class BaseEntity<T> : IBaseEntity
    {
        /// <summary>
        /// Null until a context is assigned; the getter falls back to the shared default.
        /// </summary>
        private ManagerContext m_managerContext;

        /// <summary>
        /// Must hold 32 bytes
        /// </summary>
        private HashType m_rowHash;

        /// <summary>
        /// Gets or sets the deleted.
        /// </summary>
        /// <value>
        /// The deleted.
        /// </value>
        public bool Deleted { get; set; }
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public T Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Gets the manager context.
        /// </summary>
        /// <value>
        /// The manager context.
        /// </value>
        public ManagerContext ManagerContext 
        {
            // A missing context resolves to ManagerContext.Default, so callers never get null from
            // this getter.
            get
            {
                if (m_managerContext == null)
                    return Types.ManagerContext.Default;

                return m_managerContext;
            }
            set
            {
                m_managerContext = value;
            }
        }

        /// <summary>
        /// Gets or sets the object identifier.
        /// </summary>
        /// <value>
        /// The object identifier.
        /// </value>
        public object ObjectID
        {
            // Exposes Id as an untyped object for code that does not know T.
            get
            {
                return Id;
            }
            set
            {
                // Converts the incoming value to T through Convert.ChangeType, so a value that
                // cannot convert throws here. A Guid id only accepts a value that is already a
                // Guid.
                Id = (T)Convert.ChangeType(value, typeof(T));
            }
        }

        /// <summary>
        /// Gets or sets the row hash.
        /// </summary>
        /// <value>
        /// The row hash.
        /// </value>
        public byte[] RowHash
        {
            // Returns the stored HashType through its implicit byte[] conversion. An unset hash
            // yields a fresh zeroed 32-byte array, not null.
            get
            {
                return m_rowHash;
            }
            // Goes through HashType's implicit conversion from byte[], which copies the bytes into
            // a 32-byte buffer.
            set
            {
                m_rowHash = value;
            }
        }

        /// <summary>
        /// Gets or sets the row time.
        /// </summary>
        /// <value>
        /// The row time.
        /// </value>
        public DateTimeOffset RowTime { get; set; }

        /// <summary>
        /// Gets or sets the version of the row.
        /// Optimistic locking
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// Gets or sets the surrogate identifier.
        /// </summary>
        /// <value>
        /// The surrogate identifier.
        /// </value>
        public Guid SurrogateId { get; set; }

        /// <summary>
        /// Throws by default; every persisted entity must override it.
        /// </summary>
        public virtual string TableName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public virtual List<ComplyValue> GetProperties()
        {
            // Entities that take part in integrity checks must override this.
            throw new NotImplementedException("GetProperties is not implemented");
        }
        /// <summary>
        /// A short list of most essential properties
        /// </summary>
        /// <returns></returns>
        public virtual List<ComplyValue> GetShortListProperties()
        {
            // Default is an empty list, so entities without an override show no summary fields.
            return new List<ComplyValue>();
        }
    }
}
