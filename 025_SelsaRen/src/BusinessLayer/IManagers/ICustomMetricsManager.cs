namespace SelsaRen.BusinessLayer.IManagers
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
    using SelsaRen.Monitor.Shared;

    /// <summary>
    /// Interface for custom metrics manager
    /// </summary>
    public interface ICustomMetricsManager
    {
        /// <summary>
        /// Gets the counters.
        /// </summary>
        /// <returns>Metric types</returns>
        MetricTypesViewModel GetCounters();

        /// <summary>
        /// Adds the custom metric.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult AddCustomMetric(CustomMetricViewModel query);

        /// <summary>
        /// Updates the custom metric.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult UpdateCustomMetric(CustomMetricViewModel query);

        /// <summary>
        /// Gets the custom measurements.
        /// </summary>
        /// <returns></returns>
        IEnumerable<CustomMetricViewModel> GetAllCustomMeasurements();

        /// <summary>
        /// Deletes the custom measurement.
        /// </summary>
        /// <param name="measurement">The measurement.</param>
        /// <returns></returns>
        HubActionResult DeleteCustomMeasurement(MetricsViewModel measurement);

        /// <summary>
        /// Gets the custom measurement for edit.
        /// </summary>
        /// <param name="measurementId">The measurement identifier.</param>
        /// <returns></returns>
        CustomMetricViewModel GetCustomMeasurementForEdit(Guid measurementId);

        /// <summary>
        /// Tests the custom metric.
        /// </summary>
        /// <param name="customMetric">The custom metric.</param>
        /// <returns></returns>
        HubActionResult TestCustomMetric(TestCustomMetricModel customMetric);

        /// <summary>
        /// Exports the custom metric.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult ExportCustomMetric(CustomMetricViewModel query);

        /// <summary>
        /// Exports the custom metric by identifier.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        HubActionResult ExportCustomMetricById(CustomMetricsMeasurements query);

        /// <summary>
        /// Checks for existing custom metrics.
        /// </summary>
        /// <param name="profiles">The profiles.</param>
        /// <returns></returns>
        HubActionResult CheckForExistingCustomMetrics(string[] profiles);

        /// <summary>
        /// Imports the custom metric.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        HubActionResult ImportCustomMetric(string[] xml);
    }
}
