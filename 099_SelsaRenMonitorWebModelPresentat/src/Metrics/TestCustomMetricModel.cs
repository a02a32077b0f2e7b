/*
 * Carries query text and parameter values for a test run of a custom metric.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class TestCustomMetricModel
    {
        public TestCustomMetricModel()
        {
        }

        public string QueryText { get; set; }
        public string[] TestParamValues { get; set; }
        /// <summary>
        /// Null leaves the server unspecified; the initializer only restates the default.
        /// </summary>
        public Guid? TestServerId { get; set; } = null;
    }
}
