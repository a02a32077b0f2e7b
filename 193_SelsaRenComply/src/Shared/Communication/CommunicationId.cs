/*
 * Base identity for a communication endpoint, compared by its text form "ServerName.Id" without
 * regard to case. The KnownType attributes list the subclasses the data contract serializer may
 * meet in place of this type. Equality and hash code both derive from ToString, so equal ids hash
 * alike in dictionaries.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Communication
{
    
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [KnownType(typeof(ManagerCommunicatonId))]
    [KnownType(typeof(AuditingCommunicationId))]
    [KnownType(typeof(CentralCommunicationId))]
    [KnownType(typeof(InstanceManagerCommunicationId))]
    [KnownType(typeof(CliCommunicatonId))]
	[Serializable]
    public class CommunicationId
    {
        public virtual string ServerName { get; protected set; }

        public virtual string Id { get; protected set; }

        private string FullId
        {
            get
            {
                return string.Format("{0}.{1}", ServerName, Id);
            }
        }

        public static bool operator !=(CommunicationId a, CommunicationId b)
        {
            return !(a == b);
        }

        public static bool operator ==(CommunicationId a, CommunicationId b)
        {
            // The reference check makes two nulls equal and skips the string comparison for the
            // same object.
            if (ReferenceEquals(a, b))
                return true;

            if ((object)a == null || (object)b == null)
                return false;

            return a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            CommunicationId id = obj as CommunicationId;
            // The cast makes the overloaded == run, and its own null checks keep it from recursing
            // back into Equals.
            if (id == (CommunicationId)null)
                return false;

            return ToString().Equals(id.ToString(), StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return ToString().ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return FullId;
        }
    }
}
