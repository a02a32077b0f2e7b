/*
 * Carries the state shared while report nodes are turned into Telerik items: the report
 * parameters, the content width, the detail section, the next vertical position and three-level
 * title numbering. One instance is passed to every node's Compute, so counters advance across the
 * whole report.
 */
using SelsaRen.Monitor.Reporting.Model;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public class GeneratingContext
    {
        private int m_nextBigTitleNumber;
        private int m_nextMediumTitleNumber;
        private int m_nextSmallTitleNumber;

        public Unit ContentAreaWidth { get; private set; }
        public Unit NextY { get; set; }

        /// <summary>
        /// Reading any numbering property advances its counter, so each read yields a new number. A
        /// big number resets the medium and small counters, and a medium number resets the small
        /// one. For example, reads of Big, Medium, Medium, Small, Big give 1, 1.1, 1.2, 1.2.1, 2.
        /// </summary>
        public string NextBigTitleNumber
        {
            get
            {
                m_nextMediumTitleNumber = 0;
                m_nextSmallTitleNumber = 0;
                m_nextBigTitleNumber++;
                return string.Format( "{0}", m_nextBigTitleNumber );
            }
        }

        public string NextMediumTitleNumber
        {
            get
            {
                m_nextSmallTitleNumber = 0;
                m_nextMediumTitleNumber++;
                return string.Format( "{0}.{1}", m_nextBigTitleNumber, m_nextMediumTitleNumber );
            }
        }

        public string NextSmallTitleNumber
        {
            get
            {
                m_nextSmallTitleNumber++;
                return string.Format( "{0}.{1}.{2}", m_nextBigTitleNumber, m_nextMediumTitleNumber, m_nextSmallTitleNumber );
            }
        }

        public ReportParameters Parameters { get; private set; }
        public DetailSection Detail { get; private set; }

        public GeneratingContext( ReportParameters parameters, Unit contentAreaWidth, DetailSection detail )
        {
            // NextY starts one default vertical spacing below the top.
            NextY = Style.DefaultVerticalReportItemSpacing;
            ContentAreaWidth = contentAreaWidth;
            Parameters = parameters;
            Detail = detail;
        }

        /// <summary>In days</summary>
        public int ReportRange()
        {
            // TimeSpan.Days counts whole days and drops the rest, so a 23-hour range gives 0 and a
            // 47-hour range gives 1.
            return ( Parameters.SelectedEndTime - Parameters.SelectedStartTime ).Days;
        }
    }
}
