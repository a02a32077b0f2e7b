/*
 * Holds one user's dashboard display choices: a theme, flags for which alert levels and server
 * states are shown, and whether lists sort by severity. It is a plain class of public get/set
 * properties over private fields, a shape XmlSerializer can read and write.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers;
using System;

namespace SelsaRen.BusinessLayer.Options
{
    [Serializable]
    public class UserOptions
    {
        private Theme m_theme;
        /// <summary>
        /// Every flag starts true, so a fresh instance shows everything and sorts by severity. An
        /// instance rebuilt by XmlSerializer keeps these values for any element missing from the
        /// XML.
        /// </summary>
        private bool m_mediumAlertsShown = true;
        private bool m_lowAlertsShown = true;
        private bool m_noAlertsShown = true;
        private bool m_disabledServersShown = true;
        private bool m_offlineServersShown = true;
        private bool m_sortedBySeverity = true;

        public Theme Theme
        {
            get { return m_theme; }
            set { m_theme = value; }
        }

        public bool MediumAlertsShown
        {
            get { return m_mediumAlertsShown; }
            set { m_mediumAlertsShown = value; }
        }

        public bool LowAlertsShown
        {
            get { return m_lowAlertsShown; }
            set { m_lowAlertsShown = value; }
        }

        public bool NoAlertsShown
        {
            get { return m_noAlertsShown; }
            set { m_noAlertsShown = value; }
        }

        public bool DisabledServersShown
        {
            get { return m_disabledServersShown; }
            set { m_disabledServersShown = value; }
        }

        public bool OfflineServersShown
        {
            get { return m_offlineServersShown; }
            set { m_offlineServersShown = value; }
        }

        public bool SortedBySeverity
        {
            get { return m_sortedBySeverity; }
            set { m_sortedBySeverity = value; }
        }
    }
}
