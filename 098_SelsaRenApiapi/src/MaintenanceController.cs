/*
 * Serves server maintenance periods over HTTP by passing each request model or id to the injected
 * maintenance manager and sending whatever it returns through CreateResponse. The two read
 * actions, list by server and tooltip description, always reach the manager. Create, update,
 * delete and modify first test isReader, which the constructor sets once; when it is true the
 * manager is skipped and noAdminRights becomes the response body.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Maintenance Api controller
    /// </summary>
    [RoutePrefix("api/maintenance")]
    [Authorize]
    public class MaintenanceController : BaseApiController
    {
        /// <summary>
        /// Does all the maintenance work; the controller only routes to it and never changes its
        /// results.
        /// </summary>
        private readonly IMaintenanceManager _maintenanceManager;

        /// <summary>
        /// Maintenance api controller
        /// </summary>
        public MaintenanceController(IMaintenanceManager maintenanceManager)
        {
            _maintenanceManager = maintenanceManager;
            // The write actions below test only this field, so this assignment is what gates them
            // for reader-role callers.
            isReader = IsInReaderRole();
        }

        /// <summary>
        /// Get all server maintenances
        /// </summary>
        /// <param name="serverId">Server id</param>
        [Route("getServerMaintenances/{serverId}")]
        [HttpGet]
        public HttpResponseMessage GetServerMaintenances(Guid serverId)
        {
            var result = _maintenanceManager.GetServerMaintenances(serverId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Add maintenance for server
        /// </summary>
        /// <param name="serverMaintenance">Maintenance parameters</param>
        [HttpPost]
        [Route("addMaintenanceForServer")]
        public HttpResponseMessage AddMaintenanceForServer(ServerMaintenance serverMaintenance)
        {
            // When isReader is true, no maintenance is created and noAdminRights is returned as an
            // ordinary response body.
            var result = isReader
                ? noAdminRights
                : _maintenanceManager.CreateMaintenance(serverMaintenance);

            return CreateResponse(result);
        }

        /// <summary>
        /// Update maintenance
        /// </summary>
        /// <param name="serverMaintenance">Maintenance parameters</param>
        [HttpPost]
        [Route("updateMaintenance")]
        public HttpResponseMessage UpdateMaintenance(ServerMaintenance serverMaintenance)
        {
            var result = isReader
                ? noAdminRights
                : _maintenanceManager.UpdateMaintenance(serverMaintenance);

            return CreateResponse(result);
        }

        /// <summary>
        /// Delete maintenance
        /// </summary>
        /// <param name="maintenancePeriodId">Maintenance period id</param>
        [Route("deleteMaintenance/{maintenancePeriodId}")]
        [HttpDelete]
        public HttpResponseMessage DeleteMaintenance(Guid maintenancePeriodId)
        {
            // The route id is bound as a Guid; under the same guard, readers get noAdminRights and
            // nothing is deleted.
            var result = isReader
                ? noAdminRights
                : _maintenanceManager.DeleteMaintenance(maintenancePeriodId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get maintenance chart tooltip description
        /// </summary>
        /// <param name="serverMaintenance">Maintenance parameters</param>
        [Route("getMaintenanceDescription")]
        [HttpPost]
        public HttpResponseMessage DeleteMaintenance(ServerMaintenance serverMaintenance)
        {
            // This overload shares the DeleteMaintenance name but only reads a description, is
            // told apart by its POST verb and route, and skips the isReader check.
            var result = _maintenanceManager.GetMaintenanceDescription(serverMaintenance); 

            return CreateResponse(result);
        }

        /// <summary>
        /// Modify maintenance
        /// </summary>
        /// <param name="maintenanceModifyViewModel">View model with parameters for modify</param>
        [HttpPost]
        [Route("modifyMaintenance")]
        public HttpResponseMessage ModifyMaintenance(MaintenanceModifyViewModel maintenanceModifyViewModel)
        {
            // Same reader guard as create and update; the view model goes to the manager
            // unchanged.
            var result = isReader
                ? noAdminRights
                : _maintenanceManager.ModifyMaintenance(maintenanceModifyViewModel);

            return CreateResponse(result);
        }
    }
}
