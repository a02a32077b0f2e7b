using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Security.Cryptography;
using System.Threading.Tasks;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.DotNet;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using Microsoft.Win32;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Crd.Api
{
    public partial class ComplyDbManager : DatabaseManager<ComplyDbManager>
    {
        #region Methods

        /// <summary>
        /// Runs integrity check against the events.
        /// </summary>
        /// <param name="progressDispatcher">Progress dispatcher instance that gets notified when some progress change happens.</param>
        /// <returns>Returns true if and only if in the database there aren't any tampered events.</returns>
        public Task<bool> CheckDataIntegrity(ProgressDispatcher progressDispatcher = null)
        {
            // The total is taken on the calling thread before the task starts, so the dispatcher
            // has its count before any progress is reported; it includes events and exported
            // reports even though the loop below skips them as sets.
            progressDispatcher = progressDispatcher ?? new ProgressDispatcher();
            progressDispatcher.TotalCount = GetTotalCount();
            return Task.Factory.StartNew(() =>
            {
                bool noTamperedEntites = true;

                // Any tampered entity signalled anywhere in the run, by a set or by the event
                // check, flips the result to false; nothing sets it back.
                progressDispatcher.TamperedEntityDetected += (sender, e) => noTamperedEntites = false;

                try
                {
                    // Events are skipped here because they are verified per package in
                    // CheckEventsDataIntegrity, where their hashes also feed the package's
                    // cumulative hash.
                    foreach (var entitySet in m_allEntitySets.Values.Where(e => e != Events && e != ExportedReports))
                    {
                        if (progressDispatcher.Cancel)
                            break;

                        entitySet.CheckDataIntegrity(progressDispatcher);
                    }

                    CheckEventsDataIntegrity(progressDispatcher);
                }
                finally
                {
                    // Runs even when a set throws or the run is cancelled, so listeners always see
                    // the end of processing.
                    progressDispatcher.OnProcessingFinished();
                }

                // A cancelled run returns true if nothing tampered was found before cancelling, so
                // true does not mean every entity was checked.
                return noTamperedEntites;
            });
        }

        /// <summary>
        /// Gets the total count of all entities stored across multiple EntitySets in CRD ComplyDbManager instance.
        /// </summary>
        /// <returns>Total count of all entities stored in ComplyDbManager.</returns>
        private long GetTotalCount()
        {
            long totalCount = 0;
            foreach (var entitySet in m_allEntitySets.Values)            
                totalCount += entitySet.GetDataIntegrityCount();
            return totalCount;
        }

        /// <summary>
        /// Opens SqlCommand that selects all packages. Foreach package selects referencing events and calculates
        /// hashes for all events. If hash of cumulative event hashes isn't the same as 'ReferencingEventsHash' field
        /// on package then that means that there are tampered events in CRD. Methods signals tampered events and 
        /// continues with other packages.
        /// </summary>
        private void CheckEventsDataIntegrity(ProgressDispatcher progressDispatcher)
        {
            using (SqlCommand cmd = Packages.CreateSelectStatement())
            {
                Packages.ExecuteCommand(cmd, (command) =>
                    {                       
                        // Go through all packages in database
                        foreach (PackageEntity package in Packages.ReadEntites(cmd))
                        {
                            if (progressDispatcher.Cancel)
                                return;

                            // Event row hashes are recomputed from the stored data, not taken from
                            // the stored RowHash, so an edited event also breaks its package's
                            // cumulative hash.
                            List<byte[]> eventsHashes = VerifyEvents(package, progressDispatcher);
                            byte[] eventsFamilyHash = ComplyDataIntegrity.CalculateCumulativeHash(eventsHashes);
                            // A package whose events were added, removed or reordered fails here
                            // even if every single event row hash still matches.
                            if (!eventsFamilyHash.SequenceEqual(package.ReferencingEventsHash))
                                progressDispatcher.SignalTamperedEntity(new TamperedEntity(package));
                        }
                    });                
            }
        }

        /// <summary>
        /// Runs events event verification for given package.
        /// </summary>
        /// <param name="package">Package that holds events that need to be verified for data integrity</param>
        private List<byte[]> VerifyEvents(PackageEntity package, ProgressDispatcher progressDispatcher)
        {
            // Events is shared state; clearing it drops the previous package's filter so each
            // package reads only its own events.
            Events.Clear();
            Events.AppendFilter(p => p.PackageId, EntitySetFilterConstants.Equal, package.Id);

            using (SqlCommand cmd = Events.CreateSelectStatement())
            {
                return Events.ExecuteCommand(cmd, (command) =>
                {
                    List<byte[]> hashes = new List<byte[]>();                    
                    foreach (EventEntity entity in Events.ReadEntites(command))
                    {
                        // The recomputed hash is added to the list even when it differs from the
                        // stored one, so the package check below compares against the data as it
                        // is now.
                        var rowHash = ComplyDataIntegrity.CalculateProprietaryVarHash(entity, null);

                        if (!rowHash.SequenceEqual(entity.RowHash))
                            progressDispatcher.SignalTamperedEntity(new TamperedEntity(entity));

                        hashes.Add(rowHash);
                        // Progress counts events only, one per row read.
                        progressDispatcher.IncrementProgress();
                    }

                    return hashes;
                });
            }
        }


        public static bool DebugIt { get; set; }

        #endregion

        #region Constructors

        public ComplyDbManager(string connectionString, ManagerContext managerContext = null) : base(connectionString, managerContext, true)
        {
        }

        public ComplyDbManager(string connectionString, bool setDefaultCrdName, ManagerContext managerContext = null) 
                                                : base(connectionString, managerContext, setDefaultCrdName)
        {

        }

        public ComplyDbManager(SqlConnection connection, SqlTransaction transaction, ManagerContext managerContext = null)
                                : base(connection, transaction, managerContext)
        {
        }

        #endregion

        #region Save methods

        /// <summary>
        /// Saves data to the database.
        /// </summary>
        public void Save()
        {
            // Saves every entity set, not only changed ones, on the manager's own connection and
            // transaction if it has them.
            Save(m_allEntitySets.Values, Connection, Transaction);
        }

        /// <summary>
        /// Saves data from the specified EntitySet.
        /// </summary>
        public void Save<T>(EntitySet<T> entitySet) where T : IBaseEntity
        {
            Save(new IEntitySet[] { entitySet }, Connection, Transaction);
        }

        /// <summary>
        /// Performs database save of a given entities using given connection and transaction.
        /// </summary>
        /// <param name="entites">EntitySets if entities to save</param>
        /// <param name="cnn">Optional connection to use</param>
        /// <param name="tran">Optional transaction to use</param>
        private void Save(IEnumerable<IEntitySet> entites, SqlConnection cnn, SqlTransaction tran)
        {
            try
            {
                // Without a connection a new one is opened and disposed here; a caller's
                // transaction is still passed on as given.
                if (cnn == null)
                {
                    using (SqlConnection connection = new SqlConnection(ConnectionString))
                    {
                        connection.Open();

                        if (tran != null)
                            Save(connection, tran, entites);
                        else                        
                            Save(connection, entites);
                    }
                }
                else
                {
                    if (tran != null)
                        Save(cnn, tran, entites);
                    else
                        Save(cnn, entites);
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown so the caller still sees the original exception.
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Performs database save of a given entities using given connection. Starts database transaction on given connection.
        /// </summary>
        /// <param name="cnn">Connection that will be used to perform select operation.</param>
        private void Save(SqlConnection cnn, IEnumerable<IEntitySet> entites)
        {
            // Createing transaction and passing it to Save.
            using (SqlTransaction transaction = cnn.BeginTransaction())
            {
                try
                {
                    // The commit happens only if every entity set saved; any failure rolls back
                    // all sets together.
                    Save(cnn, transaction, entites);
                    // All entites were saved successfully. Commit changes to database.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Something goes wrong. Rollback changes on database.
                    transaction.Rollback();
                    Logger.Exception(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Performs database save of a given entites using given connection and transaction.
        /// </summary>
        /// <param name="cnn">Connection to be used to perform the save operation.</param>
        /// <param name="transaction">Transaction that will wrap save operation.</param>
        private void Save(SqlConnection cnn, SqlTransaction transaction, IEnumerable<IEntitySet> entites)
        {
            // Make sure entites are inserted in right order.
            foreach (var entity in entites.OrderBy(e => e.ComplyTable.DependencyLevel))
                entity.Save(transaction, cnn);
        }

        #endregion

        /// <summary>
        /// Gets the version of the central repository.
        /// </summary>
        /// <returns>Current version</returns>
        public string GetVersion()
        {
            // Assumes at least one central repository row; with none, FirstOrDefault returns null
            // and reading Version throws.
            return CentralRepositories.FirstOrDefault().Version;
        }

        /// <summary>
        /// Gets all instances that aren't central instance.
        /// </summary>
        /// <returns>
        /// Returns all instances that aren't central instance. Note result of this function 
        /// contains duplicates since some instances can be cluster instances.
        /// </returns>
        public IEnumerable<ComplyInstanceEntity> GetAuditingInstances()
        {            
            // Cluster nodes each have their own row, so one cluster can appear several times.
            return ComplyInstances.Where(c => c.IsCentralInstance == false);            
        }

        /// <summary>
        /// Counts auditing instances from the _ComplyInstances Table.
        /// </summary>
        /// <param name="excludeNode">Node that will be excluded from the count.</param>
        /// <returns>Returns number of instances from CRD with node exception.</returns>
        public int GetAuditingInstancesLicenseCount(InstanceId excludeNode = null)
        {
            IEnumerable<ComplyInstanceEntity> auditingInstances = ComplyInstances.Where( c => c.IsCentralInstance == false);

            // Each non-cluster instance counts as one licence.
            int countOfNonClusterInstances = auditingInstances.Where(s => s.IsCluster == false).Count();

            IEnumerable<ComplyInstanceEntity> clusterInstances = auditingInstances.Where(s => s.IsCluster == true);

            // Excluding a cluster node removes its whole cluster from the count, not just that
            // node.
            if (excludeNode != null && excludeNode.Name.IsCluster)
                clusterInstances = clusterInstances.Where(s => !excludeNode.Name.ClusterName.Equals(s.ClusterName, StringComparison.CurrentCultureIgnoreCase));

            // A cluster counts once however many nodes it has; for example, three nodes of cluster
            // A plus two standalone servers give 1 + 2 = 3.
            int countOfClusterInstances = clusterInstances.GroupBy(p => p.ClusterName).Select(s => s.Key).Count();

            return countOfNonClusterInstances + countOfClusterInstances;
        }

        /// <summary>
        /// Removes instance from _ComplyInstances table.
        /// </summary>
        /// <param name="instanceToRemove">Instance that should be removed from _ComplyInstances table.</param>
        public void RemoveInstance(InstanceId instanceToRemove)
        {
            LogHelper.Log("Removing instance {0} from CRD.", instanceToRemove.Name.FullName);
            // ComplyInstances is shared state; clearing it drops any earlier filter so only this
            // instance is matched.
            ComplyInstances.Clear();
            // For a cluster every node sharing the cluster name is matched, so the whole cluster
            // is removed.
            if (instanceToRemove.Name.IsCluster)            
                ComplyInstances.AppendFilter(i => i.ClusterName, EntitySetFilterConstants.Equal, instanceToRemove.Name.ClusterName);            
            else
                ComplyInstances.AppendFilter(i => i.ServerName, EntitySetFilterConstants.Equal, instanceToRemove.Name.FullName);            

            // The central flag must match as well, so a central and a non-central row with the
            // same name are kept apart.
            ComplyInstances.AppendFilter(i => i.IsCentralInstance, EntitySetFilterConstants.Equal, instanceToRemove.IsCentral);
            if (ComplyInstances.Count == 0)
            {
                LogHelper.Error("Instance wasn't found in CRD.");
            }
            else
            {
                // ToList takes a copy first so removing entities does not change the collection
                // being iterated.
                foreach (ComplyInstanceEntity instance in ComplyInstances.ToList())
                {
                    if (!ComplyInstances.Remove(instance))
                        throw new ArgumentException("Couldn't remove instance from CRD.");
                }
                Save();
            }
            ComplyInstances.Clear();
            // Also logged when nothing was found, after the error above.
            LogHelper.Log("Instance removed.");
        }
    }
}
