using System;
using System.Collections.Generic;
using System.Reflection;

using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
	/// <summary>
	/// Base class for all Comply entities. Those entities are used to save data to CRD.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class BaseEntity<T> : IBaseEntity
	{
		/// <summary>
		/// Only derived setters set IsDirty. The auto-properties here, such as Deleted, SurrogateId
		/// and RowTime, change without marking the entity dirty.
		/// </summary>
		private HashType m_rowHash;
		private ManagerContext m_managerContext;

		/// <summary>
		/// Gets or sets a value indicating whether datarecord is deleted or not.
		/// </summary>
		/// <value>
		/// <c>True</c> if deleted, otherwise <c>false</c>.
		/// </value>
		public bool Deleted { get; set; }

		/// <summary>
		/// Gets or sets the instance ID for which te data is collected.
		/// </summary>
		/// <value>
		/// The surrogate ID.
		/// </value>
		public Guid SurrogateId { get; set; }

		/// <summary>
		/// Gets or sets calculated checksum from other fields.
		/// </summary>
		/// <value>
		/// The row hash.
		/// </value>
		public byte[] RowHash
		{
			get { return (byte[]) m_rowHash; }
			set { m_rowHash = (HashType) value; }
		}

		/// <summary>
		/// Gets or sets the row version.
		/// </summary>
		/// <value>
		/// The row version.
		/// </value>
		public byte[] RowVersion { get; set; }

		/// <summary>
		/// Gets or sets row timestamp.
		/// </summary>
		/// <value>
		/// Row timestamp.
		/// </value>
		public DateTimeOffset RowTime { get; set; }

		/// <summary>
		/// Gets or sets a context to be used when this entity is persisted by <see cref="ComplyDataDAC"/>.
		/// </summary>
		[Obfuscation(Exclude = true)]
		public ManagerContext ManagerContext
		{
			// Falls back to ManagerContext.Default while unset; assigning null restores that
			// fallback.
			get { return m_managerContext ?? ManagerContext.Default; }
			set { m_managerContext = value; }
		}

		/// <summary>
		/// Gets or sets the object ID.
		/// </summary>
		/// <value>
		/// The object ID.
		/// </value>
		[Obfuscation(Exclude = true)]
		public object ObjectID
		{
			get { return Id; }
			// Converts through Convert.ChangeType, so a long 5 becomes 5 on BaseEntity<int>. A
			// value that cannot convert throws.
			set { Id = (T)Convert.ChangeType(value, typeof(T)); }
		}

		/// <summary>
		/// Gets the table name.
		/// </summary>
		[Obfuscation(Exclude = true)]
		public virtual string TableName
		{
			// Derived entities must override this; the base throws on first use.
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		[Obfuscation(Exclude = true)]
		public T Id { get; set; }

		/// <summary>
		/// Gets a value indicating whether something is dirty.
		/// </summary>
		/// <value>
		/// <c>true</c> if dirty; otherwise, <c>false</c>.
		/// </value>
		[Obfuscation(Exclude = true)]
		public bool IsDirty { get; set; }

		/// <summary>
		/// Derived entities must override this; the base throws so a missing override fails at
		/// first use.
		/// </summary>
		public virtual List<ComplyValue> GetProperties()
		{
			throw new NotImplementedException("GetProperties is not implemented");
		}

		/// <summary>
		/// The default short list is empty.
		/// </summary>
		public virtual List<ComplyValue> GetShortListProperties()
		{
			return new List<ComplyValue>();
		}
	} // class BaseEntity
}
