/*
 * Base identity for communication endpoints, compared by value. Two ids are equal when their
 * "ServerName.Id" strings match ignoring case, so server "SRV" with id "Central" equals server
 * "srv" with id "central". The KnownType list lets the subclasses serialize through this base
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Communication
{
	[Serializable]
	[KnownType(typeof(ManagerCommunicatonId))]
	[KnownType(typeof(AuditingCommunicationId))]
	[KnownType(typeof(CentralCommunicationId))]
	[KnownType(typeof(BeforeAfterCommunicationId))]
	[KnownType(typeof(InstallerCommunicationId))]
	public class CommunicationId
	{
		public virtual string Id { get; protected set; }
		public virtual string ServerName { get; protected set; }

		private String FullId
		{
			get
			{
				return String.Format("{0}.{1}", ServerName, Id);
			}
		}

		public static Boolean operator !=(CommunicationId a, CommunicationId b)
		{
			return !(a == b);
		}

		public static Boolean operator ==(CommunicationId a, CommunicationId b)
		{
			// The reference check makes two nulls equal; exactly one null is unequal.
			if (Object.ReferenceEquals(a, b))
				return true;
			if (Object.ReferenceEquals(a, null) || Object.ReferenceEquals(b, null))
				return false;
			return a.Equals(b);
		}

		public override Boolean Equals(object obj)
		{
			var other = obj as CommunicationId;
			if ((object)other == null)
				return false;

			return ToString().Equals(other.ToString(), StringComparison.InvariantCultureIgnoreCase);
		}

		public override int GetHashCode()
		{
			// Lower-casing before hashing keeps equal ids, which may differ only in case, at the
			// same hash.
			return ToString().ToLowerInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return FullId;
		}
	}
}
