/*
 * Groups a list of metric names under one type name.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricTypeModel
    {
        #region Constructor

        public MetricTypeModel()
        {
            // Starts empty so Add works on a fresh instance without a null check.
            MetricList = new List<string>();
        }

        #endregion

        #region Properties

        public string TypeName { get; set; }
        public List<string> MetricList { get; set; }

        #endregion
    }
}
