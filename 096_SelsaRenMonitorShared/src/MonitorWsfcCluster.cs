/*
 * Row type for SelsaRen.MonitorWsfcClusters with value equality over name and quorum settings, so
 * two instances read separately can be matched.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	[Serializable]
	[DataContract]
	public class MonitorWsfcCluster : MonitorPoco<MonitorWsfcCluster>, IEquatable<MonitorWsfcCluster>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		[DataMember()]
		public string Name { get; set; }

		[DataMember()]
		[Updatable]
		public bool Enabled { get; set; }

		/// <summary>
		/// QuorumType
		/// </summary>
		[DataMember()]
		public int QuorumType { get; set; }

		/// <summary>
		/// QuorumState
		/// </summary>
		[DataMember()]
		public int QuorumState { get; set; }

		/// <summary>
		/// Compares only Name, QuorumType and QuorumState, so two instances with different Id or
		/// Enabled values are still equal.
		/// </summary>
		public bool Equals(MonitorWsfcCluster other)
		{
			if (other == null)
				return false;

			if (Object.ReferenceEquals(this, other))
				return true;

			return Name.Equals(other.Name) && QuorumType.Equals(other.QuorumType) && QuorumState.Equals(other.QuorumState);
		}

		/// <summary>
		/// XOR of the same three fields keeps equal objects on equal hashes. Int hashes are the
		/// values themselves, so QuorumType 3 and QuorumState 3 cancel out and leave only the name
		/// hash.
		/// </summary>
		public override int GetHashCode()
		{
			int hashName = Name == null ? 0 : Name.GetHashCode();
			int hashQuorumType = QuorumType.GetHashCode();
			int hashQuorumState = QuorumState.GetHashCode();

			return hashName ^ hashQuorumType ^ hashQuorumState;
		}
		public static string TABLE_NAME = "SelsaRen.MonitorWsfcClusters";
	}
}
