/*
 * One chart series with its values, two baseline lists, an optional high threshold and axis
 * scaling flags.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Charts
{
    public class ChartElement
    {
        public string Name { get; set; }
        /// <summary>
        /// Each new element gets a fresh random SourceId unless one is assigned, so elements
        /// created without setting it get distinct ids.
        /// </summary>
        public Guid SourceId { get; set; } = Guid.NewGuid();
        public bool IsLogarithmicAxis { get; set; }
        public bool UsePercentScale { get; set; }
        public double? HighThresholdValue { get; set; }
        public List<BaselineValue> BaselineValues { get; set; } = new List<BaselineValue>();
        public List<BaselineValue> BaselineValuesMedium { get; set; } = new List<BaselineValue>();
        public List<ChartValue> ChartValues { get; set; } = new List<ChartValue>();
    }
}
