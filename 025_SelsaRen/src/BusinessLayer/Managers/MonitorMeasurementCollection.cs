/*
 * Holds a list of MonitorMeasurement items in a shape XmlSerializer can read and write.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.BusinessLayer.Managers
{
    public class MonitorMeasurementCollection
    {
        #region Construct

        public MonitorMeasurementCollection()
        {
            MonitorMeasurementList = new List<MonitorMeasurement>();
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Serializes as a MonitorMeasurementList element with one MonitorMeasurement child per
        /// item.
        /// </summary>
        [XmlArray("MonitorMeasurementList"), XmlArrayItem(typeof(MonitorMeasurement), ElementName = "MonitorMeasurement")]
        public List<MonitorMeasurement> MonitorMeasurementList { get; set; }

        #endregion
    }
}
