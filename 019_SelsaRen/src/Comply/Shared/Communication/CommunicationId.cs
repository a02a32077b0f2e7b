using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.Comply.Shared.Configuration;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Client communication identifier.
	/// </summary>
	[Serializable]
	[KnownType(typeof (InstanceManagerCommunicationId))]
	[KnownType(typeof (BeforeAfterCommunicationId))]
	[KnownType(typeof (InstallerCommunicationId))]
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	[KnownType(typeof(ManagerCommunicatonId))]
	[KnownType(typeof(CliCommunicatonId))]
	[KnownType(typeof(AuditingCommunicationId))]
	[KnownType(typeof (CentralCommunicationId))]
	public class CommunicationId
	{
		public virtual string ServerName { get; protected set; }
        public virtual string Id { get; protected set; }

		string FullId
		{
			get { return $"{ServerName}.{Id}"; }
		}

		public CommunicationId()
		{
		}

		/// <summary>
		/// Compares two CommunicationIds
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns>true if ids are not equal</returns>
		public static bool operator !=(CommunicationId a, CommunicationId b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Compares two CommunicationIds
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns>true if ids are equal</returns>
		public static bool operator ==(CommunicationId a, CommunicationId b)
		{
			if (ReferenceEquals(a, b))
			{
				return true;
			}

			if ((object) a == null || (object) b == null)
			{
				return false;
			}

			return a.Equals(b);
		}

		/// <summary>
		/// Compares two communication ids
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>true if ids are equal</returns>
		public override bool Equals(object obj)
		{
			CommunicationId obj2 = obj as CommunicationId;

			if (obj2 == (CommunicationId) null)
			{
				return false;
			}

			return ToString().Equals(obj2.ToString(), StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Gets a hash codes for the current object
		/// </summary>
		/// <returns>Hash code if current object</returns>
		public override int GetHashCode()
		{
			return ToString().ToLowerInvariant().GetHashCode();
		}

		/// <summary>
		/// Gets a string value representing the communication id.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return FullId;
		}
	}
}
