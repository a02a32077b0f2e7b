namespace SNMPCore
{
    /// <summary>
    /// Plain text fields for one alert; each travels as an octet string under its OID_ constant in
    /// SNMPDefaults.
    /// </summary>
    public class TrapInfo
    {
        /// <summary>
        /// Machine name
        /// </summary>
        public string Machine { get; set; }
        /// <summary>
        /// Instance name
        /// </summary>
        public string Instance { get; set; }

        /// <summary>
        /// Device name
        /// </summary>
        public string Device { get; set; }
        /// <summary>
        /// Database name
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// Table name
        /// </summary>
        public string Table { get; set; }

        /// <summary>
        /// Metric name
        /// </summary>
        public string Metric { get; set; }

        /// <summary>
        /// Metric description
        /// </summary>
        public string MetricDescription { get; set; }

        /// <summary>
        /// Metric value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Metric timestamp
        /// </summary>
        public string TimeStamp { get; set; }

        /// <summary>
        /// Metric severity
        /// </summary>
        public string Severity { get; set; }

        /// <summary>
        /// Metric state description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Metric initial details
        /// </summary>
        public string Comments { get; set; }
    }
}
