using System;
using SelsaRen.Audit.Shared.Reports;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Carries a data source to be saved; the same message can come back with the connection check
    /// result filled in.
    /// </summary>
    [Serializable]
    public class CommReportDataSourceSaveMessage : CommMessageBase
    {
        /// <summary>
        /// Initializes the <see cref="CommReportDataSourceSaveMessage"/>
        /// </summary>
        /// <param name="dataSource">The data source which is going to be saved</param>
        public CommReportDataSourceSaveMessage(Types.DataSource dataSource)
        {
            // The data source object is stored as passed and not copied, so later changes to it
            // show up in this message.
            DataSource = dataSource;
        }

        /// <summary>
        /// Initializes the <see cref="CommReportDataSourceSaveMessage"/>
        /// </summary>
        public CommReportDataSourceSaveMessage()
        {
        }

        /// <summary>
        /// The data source which is going to be saved
        /// </summary>
        public Types.DataSource DataSource { get; set; }

        /// <summary>
        /// The connection check validation result
        /// </summary>
        public string TestStatus { get; set; }
    }
}
