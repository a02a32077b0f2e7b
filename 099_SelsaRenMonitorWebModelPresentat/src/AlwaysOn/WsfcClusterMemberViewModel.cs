/*
 * Describes one cluster member by name, type and availability state, linked by Guid to its parent,
 * group and cluster.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class WsfcClusterMemberViewModel
    {
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public Guid AgId { get; set; }
        public Guid WsfcClusterParent { get; set; }

        public string ClusterName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Quorum votes default to 1 until set.
        /// </summary>
        public int QuorumVotes { get; set; } = 1;
        public ClusterMemberType Type { get; set; }
        public ServerAvailability State { get; set; }
    }
}
