namespace SelsaRen.BusinessLayer.IManagers
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
    using SelsaRen.Monitor.Shared;

    /// <summary>
    /// Interface for maintenance business logic manager
    /// </summary>
    public interface IMaintenanceManager
    {
        /// <summary>
        /// Gets the maintenances.
        /// </summary>
        /// <param name="serverId">The server identifier.</param>
        /// <returns>Server maintenance data list</returns>
        List<ServerMaintenance> GetServerMaintenances(Guid serverId);

        /// <summary>
        /// Updates the maintenance.
        /// </summary>
        /// <param name="serverMaintenance">The maintenance.</param>
        /// <returns>Hub Action Result</returns>
        HubActionResult UpdateMaintenance(ServerMaintenance serverMaintenance);

        /// <summary>
        /// Creates the maintenance.
        /// </summary>
        /// <param name="serverMaintenance">The maintenance.</param>
        /// <returns>Hub Action Result</returns>
        HubActionResult CreateMaintenance(ServerMaintenance serverMaintenance);

        /// <summary>
        /// Deletes the maintenance.
        /// </summary>
        /// <param name="maintenanceId">The maintenance identifier.</param>
        /// <returns>Hub Action Result</returns>
        HubActionResult DeleteMaintenance(Guid maintenanceId);

        /// <summary>
        /// Gets the maintenance description.
        /// </summary>
        /// <param name="serverMaintenance">The maintenance.</param>
        /// <returns>Description as string</returns>
        string GetMaintenanceDescription(ServerMaintenance serverMaintenance);

        /// <summary>
        /// Modifies the maintenance.
        /// </summary>
        /// <param name="maintenanceModifyViewModel">The maintenance modify view model.</param>
        /// <returns>Hub Action Result</returns>
        HubActionResult ModifyMaintenance(MaintenanceModifyViewModel maintenanceModifyViewModel);
    }
}
