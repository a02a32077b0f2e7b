using System.Net.Http;
using System.Web.Http;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Custom metrics web API
    /// </summary>
    [RoutePrefix("api/custom-metrics")]
    [Authorize]
    public class CustomMetricsController : BaseApiController
    {
        private readonly ICustomMetricsManager m_customMetricsManager;

        /// <summary>
        /// Custom metrics api constructor
        /// </summary>
        public CustomMetricsController(ICustomMetricsManager customMetricsManager)
        {
            m_customMetricsManager = customMetricsManager;
            isReader = IsInReaderRole();
        }

        /// <summary>
        /// Returns all Counters counters with configured checks
        /// </summary>
        /// <returns>MetricTypesViewModel object</returns>
        [HttpGet]
        [Route("getCounters")]
        public HttpResponseMessage GetCounters()
        {
            var result = m_customMetricsManager.GetCounters();

            return CreateResponse(result);
        }

        /// <summary>
        /// Creates a new custom metric
        /// </summary>
        /// <param name="query">Properties of the measurement</param>
        [HttpPost]
        [Route("createCustomMetric")]
        public HttpResponseMessage AddCustomMetric(CustomMetricViewModel query)
        {
            var result = isReader ? noAdminRights : m_customMetricsManager.AddCustomMetric(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Create export file for requested custom measurement
        /// </summary>
        /// <param name="query">Properties of the measurement</param>
        [HttpPost]
        [Route("exportCustomMetrics")]
        public HttpResponseMessage ExportCustomMetrics(CustomMetricViewModel query)
        {
            var result = isReader
                ? noAdminRights
                : m_customMetricsManager.ExportCustomMetric(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Create export file for requested custom measurement from grid
        /// </summary>
        /// <param name="measurementId">Measurement id to export</param>
        [HttpPost]
        [Route("exportCustomMetricsById")]
        public HttpResponseMessage ExportCustomMetricsById([FromBody]CustomMetricsMeasurements measurementId)
        {
            var result = isReader
                ? noAdminRights
                : m_customMetricsManager.ExportCustomMetricById(measurementId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Checks if files for import already exist in custom-metrics folder,
        /// then returns list of existing files
        /// </summary>
        /// <param name="query">List of all metrics included in selected folder(files and folders)</param>
        /// <returns>bool, string[]</returns>
        [HttpPost]
        [Route("checkForExistingCustomMetrics")]
        public HttpResponseMessage CheckForExistingCustomMetrics(string[] query)
        {
            var result = m_customMetricsManager.CheckForExistingCustomMetrics(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Import measurement from sent file
        /// </summary>
        /// <param name="query">List of all metrics included in selected folder(files and folders)</param>
        [HttpPost]
        [Route("importCustomMetrics")]
        public HttpResponseMessage ImportCustomMetrics([FromBody]string[] query)
        {
            var result = isReader
                ? noAdminRights
                : m_customMetricsManager.ImportCustomMetric(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Update custom metric
        /// </summary>
        /// <param name="query">Update metric properties</param>
        [HttpPost]
        [Route("updateCustomMetric")]
        public HttpResponseMessage UpdateCustomMetric(CustomMetricViewModel query)
        {
            var result = isReader ? noAdminRights : m_customMetricsManager.UpdateCustomMetric(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get all custom measurements
        /// </summary>
        [HttpGet]
        [Route("getAllCustomMeasurements")]
        public HttpResponseMessage GetAllCustomMeasurements()
        {
            var result = m_customMetricsManager.GetAllCustomMeasurements();

            return CreateResponse(result);
        }

        /// <summary>
        /// Delete custom measurement
        /// </summary>
        /// <param name="measurement">Selected measurement in grid</param>
        [HttpPost]
        [Route("deleteCustomMeasurement")]
        public HttpResponseMessage DeleteCustomMeasurement([FromBody]MetricsViewModel measurement)
        {
            var result = isReader ? noAdminRights : m_customMetricsManager.DeleteCustomMeasurement(measurement);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get custom measurement values for editing
        /// </summary>
        /// <param name="measurementId">Measurement id</param>
        [HttpGet]
        [Route("getCustomMeasurement/{measurementId}")]
        public HttpResponseMessage GetCustomMeasurementForEdit(System.Guid measurementId)
        {
            var result = m_customMetricsManager.GetCustomMeasurementForEdit(measurementId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Test a custom metric on the specified monitored server
        /// </summary>
        /// <param name="query">Properties of the metric</param>
        [HttpPost]
        [Route("testCustomMetric")]
        public HttpResponseMessage TestCustomMetric(TestCustomMetricModel query)
        {
            var result = isReader ? noAdminRights : m_customMetricsManager.TestCustomMetric(query);

            return CreateResponse(result);
        }
    }
}
