/*
 * Holds the collection of metric types shown together.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricTypesViewModel
    {
        #region Constructor

        public MetricTypesViewModel()
        {
            // A fresh instance enumerates as empty rather than null; callers see only IEnumerable,
            // so adding means assigning a new collection.
            TypeList = new List<MetricTypeModel>();
        }

        #endregion

        #region Properties

        public IEnumerable<MetricTypeModel> TypeList { get; set; }

        #endregion
    }
}
