/*
 * Describes a cluster node by name and cluster; quorum votes start at 1 and may be set to null.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AlwaysOnNode
    {
        public string WsfcNode { get; set; }
        public string ClusterName { get; set; }
        public int? QuorumVotes { get; set; } = 1;
    }
}
