/*
 * Row type for SelsaRen.MonitorWsfcNodes that links a node to its parent and cluster. It gives
 * value equality over the node name, cluster name and type, so nodes read at different times can
 * be matched.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	[Serializable]
	[DataContract]
	public class MonitorWsfcNode : MonitorPoco<MonitorWsfcNode>,IEquatable<MonitorWsfcNode>, IParent
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		[DataMember()]
		[Updatable()]
		public Guid ParentId { get; set; }

		/// <summary>
		/// WsfcClusterParent
		/// </summary>
		[DataMember()]
		public Guid WsfcClusterParent { get; set; }

		/// <summary>
		/// ClusterName
		/// </summary>
		[DataMember()]
		public string ClusterName { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		[DataMember()]
		public string Name { get; set; }

		[DataMember()]
		[Updatable]
		public bool Enabled { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		[DataMember()]
		public int Type { get; set; }

		/// <summary>
		/// State
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int State { get; set; }

		/// <summary>
		/// QuorumVotes
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int QuorumVotes { get; set; }

		/// <summary>
		/// Matches on Name, ClusterName and Type only. Id, ParentId, WsfcClusterParent, Enabled,
		/// State and QuorumVotes do not affect equality, so a node whose state or votes changed
		/// still equals its earlier copy.
		/// </summary>
		public bool Equals(MonitorWsfcNode other)
		{
			if (other == null)
				return false;

			if (Object.ReferenceEquals(this, other))
				return true;

			return Name.Equals(other.Name) && ClusterName.Equals(other.ClusterName) && Type.Equals(other.Type);
		}

		/// <summary>
		/// Hashes the same three fields that Equals compares, with each null name hashing to 0.
		/// Because XOR is order-free, swapping Name and ClusterName gives the same hash.
		/// </summary>
		public override int GetHashCode()
		{
			int hashName = Name == null ? 0 : Name.GetHashCode();
			int hashClusterName = ClusterName == null ? 0 : ClusterName.GetHashCode();
			int hashType = Type.GetHashCode();

			return hashName ^ hashClusterName ^ hashType;
		}
		public static string TABLE_NAME = "SelsaRen.MonitorWsfcNodes";
	}
}
