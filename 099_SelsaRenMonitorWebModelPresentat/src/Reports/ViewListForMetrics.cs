using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    /// <summary>
    /// ClientView Model which represents list of metrics for specified filters
    /// </summary>
    public class ViewListForMetrics
    {
        /// <summary>
        /// Indicator if datasource will be instance or database
        /// </summary>
        public bool isMultiple { get; set; }
        /// <summary>
        /// Id of selected datasource
        /// </summary>
        public Nullable<Guid> DataSource { get; set; }
        /// <summary>
        /// List of metrics that will be included for specified datasource
        /// </summary>
        public List<Metric> Metrics { get; set; }
        /// <summary>
        /// Parameterless constructor lets a serializer or model binder create the object and then
        /// fill the properties, so it has to stay even though it does nothing.
        /// </summary>
        public ViewListForMetrics()
        {
        }
        /// <summary>
        /// Convenience constructor; it stores the list reference it is given, so a null list stays
        /// null and later changes to that list show through Metrics.
        /// </summary>
        public ViewListForMetrics(bool _isMultiple, Nullable<Guid> _dataSource, List<Metric> _metrics)
        {
            this.isMultiple = _isMultiple;
            this.Metrics = _metrics;
            this.DataSource = _dataSource;
        }
    }
    /// <summary>
    /// Model that represents metric
    /// </summary>
    public class Metric
    {
        /// <summary>
        /// Model that represents metric id
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Model that represents metric name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Empty constructor kept so the metric can be built from request data by a serializer or
        /// model binder.
        /// </summary>
        public Metric()
        {
        }
    }
}
