/*
 * Kinds of cluster member: a node, a disk witness or a file-share witness.
 */
namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum ClusterMemberType
    {
        CLUSTER_NODE,
        DISK_WITNESS,
        FILE_SHARE_WITNESS
    }
}
