/*
 * Represents a server entry that is either a live instance, identified by its address, or a saved
 * snapshot, identified by its name. Besides its data-contract state it holds runtime status fields
 * that are not data members. IsSnapshot decides which identity ToString reports, and equality and
 * hashing both use Id together with Address.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceProcess;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Discovery;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Manage.Shared.Info
{
    [DataContract]
    public class SqlServerInfo : EncryptedSerializer<SqlServerInfo>, IEquatable<SqlServerInfo>
    {
        /// <summary>
        /// New entries start in the folder named General.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public FolderInfo Folder { get; set; } = new FolderInfo("General");

        [DataMember(EmitDefaultValue = false)]
        public bool IsSnapshot { get; set; } = false;

        public SqlServerInfo(SqlInstanceAddressInfo address)
        {
            Address = address;
        }

        /// <summary>
        /// Public default constructor (needed for serialization).
        /// </summary>
        public SqlServerInfo()
        {

        }

        #region Properties

        [DataMember(EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SqlInstanceAddressInfo Address { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SqlConnectionInfo ConnectionInfo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DiscoveryParams DiscoveryParams { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public AgentConnectionStateEnum ConnectionStateEnum { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string SnapshotName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SnapOptions SnapshotOptions { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public MaintenanceInfo MaintenanceInfo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ServerVersion { get; set; }

        public string LastError { get; set; }

        public int NumberOfIssues { get; set; }

        public bool IsImpactScorFailed { get; set; }

        public int ImpactScore { get; set; }

        public ServiceControllerStatus? AgentStatus { get; set; }

        public ServiceControllerStatus? ServerStatus { get; set; }

        #endregion Properties

        /// <summary>
        /// A snapshot shows its SnapshotName and anything else shows Address.ToString(), so a live
        /// entry needs an Address.
        /// </summary>
        public override string ToString()
        {
            if (IsSnapshot)
            {
                return SnapshotName;
            }
            else
            {
                return Address.ToString();
            }
        }

        /// <summary>
        /// Two entries are equal when their Ids match, with two null Ids counting as a match, and
        /// their Addresses are equal under object.Equals, which also treats two null addresses as
        /// equal.
        /// </summary>
        public bool Equals(SqlServerInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Id == other.Id && Equals(Address, other.Address);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SqlServerInfo)obj);
        }

        /// <summary>
        /// Combines the same two fields Equals uses, so equal entries hash alike. A null Id hashes
        /// to 0 and a null Address contributes 0, giving 0 when both are unset. Id and Address
        /// should not change while the entry is a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return (Id.GetHashCode() * 397) ^ (Address != null ? Address.GetHashCode() : 0);
        }
    }
}
