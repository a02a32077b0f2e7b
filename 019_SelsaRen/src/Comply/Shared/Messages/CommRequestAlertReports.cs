/*
 * Serializable paged request for alert reports on selected servers, which also holds the returned
 * reports and a total row count. Page index and size are fixed by the only constructor and turned
 * into a row range. AlertReports starts as an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommRequestAlertReports : CommMessageBase
    {
        private IEnumerable<AlertReportEntity> m_alertReports = new List<AlertReportEntity>();
        private readonly int m_pageIndex;
        private readonly int m_pageSize;

        public CommRequestAlertReports(int pageIndex, int pageSize, IEnumerable<InstanceId> selectedServerIds)
        {
            m_pageIndex = pageIndex;
            m_pageSize = pageSize;
            SelectedServerIds = selectedServerIds;
        }

        public IEnumerable<AlertReportEntity> AlertReports
        {
            get { return m_alertReports; }
            set { m_alertReports = value; }
        }

        public int FirstRow
        {                                                                                                                                 
            // pageIndex is 1-based: page 3 of size 20 gives FirstRow 40 and LastRow 60, while page
            // 0 would give -20.
            get { return (m_pageIndex - 1) * m_pageSize; }
        }

        public int LastRow
        {
            get
            {
                return FirstRow + m_pageSize;
            }
        }

        public IEnumerable<InstanceId> SelectedServerIds { get; set; }

        public int TotalRows { get; set; }
    }
}
