/*
 * Describes an availability group listener, with its DNS name, IP address and port, as a
 * serializable data contract record linked to a group by AvailabilityGroupId. Equals and
 * GetHashCode share the same five fields: ListenerId, AvailabilityGroupId, DnsName, IpAddress and
 * Port. As a result, State, Enabled and Id never affect whether two listeners match.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorAvailabilityListener : MonitorPoco<MonitorAvailabilityListener>, IEquatable<MonitorAvailabilityListener>
    {
        [DataMember]
        public override Guid Id { get; set; }
        /// <summary>
        /// Held as a string rather than a Guid like the other identifiers, so Equals compares it by
        /// string equality.
        /// </summary>
        [DataMember]
        public string ListenerId { get; set; }
        [DataMember]
        public Guid AvailabilityGroupId { get; set; }
        [DataMember]
        public string DnsName { get; set; }
        [DataMember]
        public string IpAddress { get; set; }
        [DataMember]
        public int Port { get; set; }
        [DataMember]
        [IgnoreBulk]
        public int State { get; set; }
        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }

        #region IEqualityComparer implementation

        public bool Equals(MonitorAvailabilityListener other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // All five fields must agree. A listener whose port changes, for example from 1433 to
            // 1434, becomes a different listener even with the same DNS name and address.
            if (ListenerId.Equals(other.ListenerId)
                && AvailabilityGroupId.Equals(other.AvailabilityGroupId)
                && DnsName.Equals(other.DnsName)
                && IpAddress.Equals(other.IpAddress)
                && Port.Equals(other.Port))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            int hashAvailabilityListenerId = ListenerId == null
                ? 0
                : ListenerId.GetHashCode();

            int hashAvailabilityGroupId = AvailabilityGroupId == default(Guid)
                ? 0
                : AvailabilityGroupId.GetHashCode();

            int hashDnsName = DnsName == null
                ? 0
                : DnsName.GetHashCode();

            int hashIpAddress = IpAddress == null
                ? 0
                : IpAddress.GetHashCode();

            // A Port of 0 hashes to 0, like the null and default fields above. Any other port
            // hashes to its own value before the XOR.
            int hashPort = Port == default(int)
                ? 0
                : Port.GetHashCode();

            return hashAvailabilityListenerId ^ hashAvailabilityGroupId ^ hashDnsName ^ hashIpAddress ^ hashPort;
        }

        #endregion IEqualityComparer implementation

        public MonitorAvailabilityListener()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorAvailabilityListeners";
    }
}
