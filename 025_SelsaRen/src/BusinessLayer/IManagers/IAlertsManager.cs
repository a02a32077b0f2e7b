namespace SelsaRen.BusinessLayer.IManagers
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
    using SelsaRen.Monitor.Shared;

    /// <summary>
    /// Interface for alert business logic manager
    /// </summary>
    public interface IAlertsManager
    {
        /// <summary>
        /// Gets the alerts by group.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        AlertViewModel GetAlertsByGroup(AlertQueryViewModel query);

        /// <summary>
        /// Gets the alerts by server.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        AlertViewModel GetAlertsByServer(AlertQueryViewModel query);

        /// <summary>
        /// Gets all deadlocks.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        DeadlockViewModel GetAllDeadlocks(DeadlockQueryViewModel query);

        /// <summary>
        /// Gets the deadlocks by group.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        DeadlockViewModel GetDeadlocksByGroup(DeadlockQueryViewModel query);

        /// <summary>
        /// Gets all alerts.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        AlertViewModel GetAllAlerts(AlertQueryViewModel query);

        /// <summary>
        /// Gets the alert by identifier.
        /// </summary>
        /// <param name="alertId">The alert identifier.</param>
        /// <returns></returns>
        AlertDetailsViewModel GetAlertById(Guid alertId);
        
        /// <summary>
        /// Gets the alert metric chart.
        /// </summary>
        /// <param name="alertId">The alert identifier.</param>
        /// <returns></returns>
        SubsystemDetail GetAlertMetricChart(Guid alertId);
        
        /// <summary>
        /// Gets the alert related metric charts.
        /// </summary>
        /// <param name="alertId">The alert identifier.</param>
        /// <returns></returns>
        List<SubsystemDetail> GetAlertRelatedMetricCharts(Guid alertId);

        /// <summary>
        /// Resolves alert.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult ResolveAlert(AlertDetailsViewModel query);

        /// <summary>
        /// Saves the comment.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult SaveComment(AlertDetailsViewModel query);

        /// <summary>
        /// Resolves the checked alerts.
        /// </summary>
        /// <param name="alertsResolveModel">The alerts resolve model.</param>
        /// <returns></returns>
        HubActionResult ResolveCheckedAlerts(AlertsResolveModel alertsResolveModel);

        /// <summary>
        /// Gets all alert action profiles.
        /// </summary>
        /// <returns></returns>
        AlertActionViewModel GetAllAlertActionProfiles();

        /// <summary>
        /// Gets the alert count by source identifier.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <returns>Number of userd Alert Actions</returns>
        int GetAlertCountBySourceId(Guid sourceId);

        /// <summary>
        /// Marks the alert as read.
        /// </summary>
        /// <param name="alertId">The alert identifier.</param>
        /// <returns>Boolean vaue, is alert marked as read</returns>
        bool MarkAlertAsRead(Guid alertId);

        /// <summary>
        /// Gets the grouped alerts.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Grouped alert view model</returns>
        GroupedAlertViewModel GetGroupedAlerts(AlertQueryViewModel query, Guid userId);

        /// <summary>
        /// Gets all alerts for grouped alert.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>Alert view model</returns>
        List<AlertView> GetAllAlertsForGroupedAlert(AlertQueryViewModel query);
    }
}
