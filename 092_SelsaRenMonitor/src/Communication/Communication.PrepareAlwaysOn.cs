/*
 * Builds the Always On topology for a set of servers: WSFC clusters, nodes, availability groups,
 * listeners, replicas and databases, giving a new Guid to each discovered item that has no equal
 * in MonitorCache. Cached items whose parent link or Enabled flag changes are mutated in place and
 * collected into the nodesForUpdate, groupsForUpdate and replicasForUpdate lists. The order
 * matters: clusters are resolved first so nodes and groups can take a cluster Id, nodes next so
 * replicas can find a parent node, then replicas and databases per server. The method ends by
 * returning Ok and produces no failure result itself.
 */
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        /// <summary>
        /// agId selects the availability group to enable, and agId.Value is read once per server,
        /// so it must have a value whenever servers is non-empty.
        /// </summary>
        public HubActionResult PrepareAlwaysOn(Guid? agId, List<MonitorServer> servers,
            List<MonitorMachine> machines,
            out List<MonitorWsfcNode> nodesForUpdate, out List<MonitorAvailabilityReplica> replicasForUpdate,
            out List<MonitorAvailabilityGroup> groupsForUpdate,
            out IEnumerable<MonitorWsfcCluster> clusters, out IEnumerable<MonitorWsfcNode> clusterNodes,
            out IEnumerable<MonitorAvailabilityGroup> availabilityGroups,
            out IEnumerable<MonitorAvailabilityListener> listeners,
            out List<MonitorAvailabilityReplica> replicas,
            out List<MonitorAvailabilityDatabase> databases)
        {

            nodesForUpdate = new List<MonitorWsfcNode>();
            replicasForUpdate = new List<MonitorAvailabilityReplica>();
            groupsForUpdate = new List<MonitorAvailabilityGroup>();

            //the clusters
            clusters = GetWsfcClusterInfo(servers).ToList();
            //update the existing clusters
            foreach (var cluster in clusters)
            {
                // A cluster that matches a cached one by Equals keeps the Id it came with, so that
                // Id may still be Guid.Empty; later lookups fall back to the cached cluster's Id
                // for that case.
                if (
                    MonitorCache.Cache.WsfcClusters.Values.FirstOrDefault(x => x.Equals(cluster)) == null
                    )
                {
                    cluster.Id = Guid.NewGuid();
                }
            
            
            }

            //the nodes of all the clusters
            clusterNodes = GetWsfcNodesInfo(servers).ToList();
            //update the existing nodes
            foreach (var node in clusterNodes)
            {
                var wsfcCluster = clusters.FirstOrDefault(x => x.Name == node.ClusterName);
                var dbWsfcCluster = MonitorCache.Cache.WsfcClusters.Values.FirstOrDefault(x => x.Name == node.ClusterName);

                // Prefers the discovered cluster's Id unless it is Guid.Empty, for example a
                // cluster that was already cached and so was given no new Guid above; then the
                // cached cluster with the same name supplies the Id.
                node.WsfcClusterParent = wsfcCluster != null && wsfcCluster.Id != Guid.Empty ? wsfcCluster.Id : dbWsfcCluster.Id;

                //nodes should be inherited from the machines
                var wsfcMachine = machines.FirstOrDefault(x => x.MachineName.ToLower() == node.Name.ToLower());
                var dbWsfcMachine =
                    MonitorCache.Cache.Machines.Values.FirstOrDefault(x => x.MachineName.ToLower() == node.Name.ToLower());

                // The cached machine wins over the passed-in one, and names are compared
                // case-insensitively through ToLower; with no match the node gets Guid.Empty as
                // parent.
                node.ParentId = dbWsfcMachine != null
                    ? dbWsfcMachine.Id
                    : wsfcMachine != null
                        ? wsfcMachine.Id
                        : Guid.Empty;
                //in case the node already exists in the cache - update the parent
                var existingNode = MonitorCache.Cache.WsfcNodes.Values.FirstOrDefault(x => x.Equals(node));
                // Only a cached node with an empty parent is changed, and it is the cached
                // instance, not the discovered node, that goes into nodesForUpdate.
                if (
                    existingNode == null
                    )
                {
                    node.Id = Guid.NewGuid();
                }
                else if (
                    existingNode.ParentId == Guid.Empty 
                    && node.ParentId != Guid.Empty
                    )
                {
                    existingNode.ParentId = node.ParentId;

                    nodesForUpdate.Add(existingNode);
                }
            }

            //the availability groups
            availabilityGroups = GetAvailabilityGroupsInfo(servers);
            //update the existing groups
            foreach (var group in availabilityGroups)
            {
                var wsfcCluster = clusters.FirstOrDefault(x => x.Name == group.ClusterName);
                var dbWsfcCluster = MonitorCache.Cache.WsfcClusters.Values.FirstOrDefault(x => x.Name == group.ClusterName);

                group.WsfcClusterParent = wsfcCluster != null && wsfcCluster.Id != Guid.Empty ? wsfcCluster.Id : dbWsfcCluster.Id;

                var existingGroup = MonitorCache.Cache.AvailabilityGroups.Values.FirstOrDefault(x => x.Equals(group));
                if (existingGroup == null) //add, generate Id and make Enabled if metadata matches
                {
                    group.Id = Guid.NewGuid();

                    // A new group is enabled only when its GroupId equals agId.
                    group.Enabled = (group.GroupId == agId);
                }
                else
                {
                    //if it has changed in the meantime - make enabled
                    if (group.GroupId == agId)
                    {
                        // Here the assignment is always true; cached groups for other ids are left
                        // untouched rather than disabled.
                        existingGroup.Enabled = (group.GroupId == agId);

                        groupsForUpdate.Add(existingGroup);
                    }
                }
            }

            // Listeners only receive Ids when new; no update list is kept for them.
            listeners = GetAgListeners(servers);
            //update the existing listeners
            foreach (var listener in listeners)
            {
                var existingListener = MonitorCache.Cache.AvailabilityListeners.Values.FirstOrDefault(x => x.Equals(listener));
                if (existingListener == null) //add and generate Id
                {
                    listener.Id = Guid.NewGuid();
                }
            }

            replicas = new List<MonitorAvailabilityReplica>();
            var replicasForInsert = new List<MonitorAvailabilityReplica>();
            databases = new List<MonitorAvailabilityDatabase>();
            // Each server is swapped for a cached server that matches by full name or by
            // user-entered name, so replica and database parents point at the cached Id when one
            // exists.
            foreach (var server in servers)
            {
                //Fetch the server in case an existing instance is used from elsewhere
                var newServer = MonitorCache.Cache.Servers.Values.FirstOrDefault(x => SharedHelpers.GetServerFullName(x) == SharedHelpers.GetServerFullName(server) || 
                x.UserEnteredServerFullName == server.UserEnteredServerFullName) ?? server;

                var currentReplicas = MonitorDataManager.GetAgReplicasInfo(server).ToList();

                foreach (var replica in currentReplicas)
                {
                    // The machine depends only on the server, matching its MachineName against
                    // either name or IP, so every replica of this server shares it.
                    var machine = machines.FirstOrDefault(x =>
                        x.MachineName == newServer.MachineName || x.IP == newServer.MachineName);

                    var newNode = clusterNodes.FirstOrDefault(
                        x => x.Id != Guid.Empty && x.Name == replica.NodeName);

                    // Picks a node updated earlier in this call whose new parent is this server's
                    // machine.
                    var updatedNode =
                        nodesForUpdate.FirstOrDefault(
                            x => (machine != null && x.ParentId == machine.Id));

                    //In case of new AG (setup) - populate ParentId field of the replica
                    var dbNode = MonitorCache.Cache.WsfcNodes.Values.FirstOrDefault(x => x.Name == replica.NodeName)
                                    ?? updatedNode ?? newNode;
                    // Node priority is cached node by name, then the updated node, then a newly
                    // created node; if none is found the replica keeps its own ParentNodeId.
                    replica.ParentNodeId = dbNode != null ? dbNode.Id : replica.ParentNodeId;

                    // Only replicas carrying metadata get the server as parent and are queued for
                    // insert, so for the others ParentId stays as discovered.
                    if (replica.ReplicaMetadataId != null)
                    {
                        replica.ParentId = newServer.Id;

                        replicasForInsert.Add(replica);
                    }

                    //In case of AG changes
                    var existingReplica = MonitorCache.Cache.AvailabilityReplicas.Values.FirstOrDefault(x => x.Equals(replica));
                    // Same enabling rule as for groups, keyed on AvailabilityGroupId.
                    if (existingReplica == null) //add, generate Id and make Enabled if metadata matches
                    {
                        replica.Id = Guid.NewGuid();
                        replica.Enabled = (replica.AvailabilityGroupId == agId);
                    }
                    else
                    {
                        //if it has changed in the meantime - make enabled
                        if (replica.AvailabilityGroupId == agId)
                        {
                            existingReplica.Enabled = (replica.AvailabilityGroupId == agId);
                            replicasForUpdate.Add(existingReplica);
                        }
                        
                        //In case of new AG (setup) - populate ParentId field of the replica
                        if (existingReplica.ParentId == Guid.Empty && replica.ParentId != Guid.Empty)
                        {
                            existingReplica.ParentId = replica.ParentId;
                            existingReplica.ParentNodeId = replica.ParentNodeId;

                            replicasForUpdate.Add(existingReplica);
                        }
                    }
                }
               
                // replicas accumulates across servers, and Union drops replicas that are equal to
                // ones already collected.
                replicas = replicas.Distinct().Union(currentReplicas).ToList(); 
                replicasForUpdate = replicasForUpdate.Distinct().ToList();

                //Always update the databases because of the possible sync mode/state change
                var currentDatabases = MonitorDataManager.GetClusterDatabases(newServer, agId.Value).ToList();
                // Databases are returned whether cached or not; only new ones get an Id and the
                // server as parent.
                foreach (var database in currentDatabases)
                {
                    var existingDatabase =
                        MonitorCache.Cache.AvailabilityDatabases.Values.FirstOrDefault(x => x.Equals(database));
                    if (existingDatabase == null)
                    {
                        database.Id = Guid.NewGuid();
                        database.ParentId = newServer.Id;
                    }
                }
                databases.AddRange(currentDatabases);
            }

            // Replicas queued for insert come first, and Union keeps the first of any equal items.
            replicas = replicasForInsert.Union(replicas).Distinct().ToList();

            return new HubActionResult(HubActionResultCode.Ok);
        }

    }
}
