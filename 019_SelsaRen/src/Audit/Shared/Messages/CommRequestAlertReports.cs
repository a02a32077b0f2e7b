using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message which is sent from GUI client to server to request alert reports for defined page
    /// </summary>
    [Serializable]
    public class CommRequestAlertReports : CommMessageBase
    {
        /// <summary>
        /// Page index counts from 1. FirstRow and LastRow both depend on that.
        /// </summary>
        private readonly int m_pageIndex;
        private readonly int m_pageSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommRequestAlertReports"/> class.
        /// </summary>
        /// <param name="pageIndex">Page index for request.</param>
        /// <param name="pageSize">Page size for request.</param>
        /// <param name="isGroupBySeverity">Is list of reports grouped by severity.</param>
        /// <param name="selectedServerIds">The selected server ids.</param>
        public CommRequestAlertReports(int pageIndex, int pageSize, bool isGroupBySeverity,
            IEnumerable<InstanceId> selectedServerIds)
        {
            // Index and size are not checked. Zero or negative values give a first row greater
            // than the last row.
            m_pageIndex = pageIndex;
            m_pageSize = pageSize;

            SelectedServerIds = selectedServerIds;
            IsGroupedBySeverity = isGroupBySeverity;
        }

        /// <summary>
        /// Gets or sets alert reports result which the server reply with.
        /// </summary>
        public IEnumerable<AlertReportEntity> AlertReports { get; set; } = new List<AlertReportEntity>();

        /// <summary>
        /// Gets index of the first row on the binded to the management form database table.
        /// </summary>
        public int FirstRow => (m_pageIndex - 1) * m_pageSize + 1;

        /// <summary>
        /// Gets or sets a value indicating whether this is grouped by severity.
        /// </summary>
        /// <value><c>true</c> if this is grouped by severity; otherwise, <c>false</c>.</value>
        public bool IsGroupedBySeverity { get; set; }

        /// <summary>
        /// Gets index of the last row on the binded to the management form database table.
        /// </summary>
        public int LastRow => m_pageIndex * m_pageSize;

        /// <summary>
        /// Gets or sets the selected server ids.
        /// </summary>
        /// <value>The selected server ids.</value>
        public IEnumerable<InstanceId> SelectedServerIds { get; set; }

        /// <summary>
        /// Gets and sets total number of rows which satisfies the specified filter if any and is located on the binded to the management form database table.
        /// </summary>
        public int TotalRows { get; set; }
    }
}
