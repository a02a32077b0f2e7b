/*
 * How a server takes part in clustering, from NoCluster = 0 to AlwaysOnAvGroupListener = 7, with
 * each number set explicitly.
 */
using System;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [Serializable]
    public enum ClusterType
    {
        NoCluster = 0,
        AlwaysOn = 1,
        Failover = 2,
        FailoverNode = 3,
        Combined = 4,
        CrdInCluster = 5,
        AvailabilityGroupNode = 6,
        AlwaysOnAvGroupListener = 7
    }
}
