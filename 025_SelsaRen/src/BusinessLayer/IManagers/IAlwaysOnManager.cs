namespace SelsaRen.BusinessLayer.IManagers
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn;

    /// <summary> 
    /// Interface for AlwaysOnManager 
    /// </summary>
    public interface IAlwaysOnManager
    {
        /// <summary>
        /// Gets all WSFC clusters.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns></returns>
        IEnumerable<WsfcClusterViewModel> GetAllWsfcClusters(Guid groupId);

        /// <summary>
        /// Gets all WSFC cluster membsers.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns></returns>
        IEnumerable<WsfcClusterMemberViewModel> GetAllWsfcClusterMembers(Guid groupId);

        /// <summary>
        /// Updates the status of the WSFC cluster members.
        /// </summary>
        /// <param name="wsfcNodes">The WSFC nodes.</param>
        /// <returns></returns>
        List<WsfcClusterMemberViewModel> UpdateWsfcClusterMembersStatus(List<WsfcClusterMemberViewModel> wsfcNodes);

        /// <summary>
        /// Gets the AlwaysOn topology model.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns></returns>
        List<AlwaysOnTopologyViewModel> GetAlwaysOnTopologyModel(Guid groupId);

        /// <summary>
        /// Gets the availiability groups.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns></returns>
        IEnumerable<AvailabilityGroupViewModel> GetAvaliabilityGroups(Guid groupId);

        /// <summary>
        /// Updates the status of the availability groups.
        /// </summary>
        /// <param name="availabilityGroups">The availability groups.</param>
        /// <returns></returns>
        List<AvailabilityGroupViewModel> UpdateAvailabilityGroupsStatus(List<AvailabilityGroupViewModel> availabilityGroups);

        /// <summary>
        /// Gets the listeners by availiability group identifier.
        /// </summary>
        /// <param name="agGroupId">The ag group identifier.</param>
        /// <returns></returns>
        IEnumerable<AvailabilityListenerViewModel> GetListenersByAvaliabilityGroupGroupId(Guid agGroupId);

        /// <summary>
        /// Gets the replicas by availiability group identifier.
        /// </summary>
        /// <param name="agGroupId">The ag group identifier.</param>
        /// <returns></returns>
        IEnumerable<AvailabilityReplicaViewModel> GetReplicasByAvaliabilityGroupGroupId(Guid agGroupId);

        /// <summary>
        /// Gets the databases by availiability replica identifier.
        /// </summary>
        /// <param name="replicaId">The replica identifier.</param>
        /// <returns>Returns list of databases in ag</returns>
        IEnumerable<AvailabilityDatabaseViewModel> GetDatabasesByAvaliabilityReplicaId(Guid replicaId);

        /// <summary>
        /// Gets the always on view states updated.
        /// </summary>
        /// <param name="alwaysOnView">The always on view.</param>
        /// <returns>Returns list of always on topology data</returns>
        List<AlwaysOnTopologyViewModel> GetAlwaysOnViewStatesUpdated(List<AlwaysOnTopologyViewModel> alwaysOnView);
    }
}
