using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Report record of a table whose rows were found changed or missing. It has no TableName
    /// override, so reading TableName throws.
    /// </summary>
    [Serializable]
    public class TamperedTable : BaseEntity<Guid>
    {
        /// <summary>
        /// Gets or sets the day of tampering.
        /// </summary>
        /// <value>
        /// The day of tampering.
        /// </value>
        public DateTime DayOfTampering { get; set; }

        /// <summary>
        /// Gets or sets the number of records changed.
        /// </summary>
        /// <value>
        /// The number of records changed.
        /// </value>
        public int NumberOfRecordsChanged { get; set; }

        /// <summary>
        /// Gets or sets the number of records missing.
        /// </summary>
        /// <value>
        /// The number of records missing.
        /// </value>
        public long NumberOfRecordsMissing { get; set; }

        /// <summary>
        /// Gets or sets the name of the tampered table.
        /// </summary>
        /// <value>
        /// The name of the tampered table.
        /// </value>
        public string TamperedTableName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether tracking data is missing.
        /// </summary>
        /// <value>
        /// <c>true</c> if tracking data missing; otherwise, <c>false</c>.
        /// </value>
        public bool TrackingDataMissing { get; set; }
        
        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetProperties()
        {
            // Only four fields are listed. Id and TrackingDataMissing do not appear.
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("TamperedTableName",TamperedTableName),
                new Security.ComplyValue("DayOfTampering",DayOfTampering),
                new Security.ComplyValue("NumberOfRecordsMissing",NumberOfRecordsMissing),
                new Security.ComplyValue("NumberOfRecordsChanged",NumberOfRecordsChanged)
            };
            return properties;
        }
    }
}
