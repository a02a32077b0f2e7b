/*
 * Links a server and database pair to an environment name and an int colour. All four values are
 * plain settable fields.
 */
namespace SelsaRen.Complete.Types
{
    public class TabColoringItem
    {
        private string m_serverName;
        private string m_databaseName;
        private string m_environmentName;
        private int m_color;

        /// <summary>
        /// Leaves the strings null and Color at 0 until the setters run.
        /// </summary>
        public TabColoringItem()
        {
        }

        /// <summary>
        /// Arguments go straight into the fields with no checks, so null or empty names are kept as
        /// given.
        /// </summary>
        public TabColoringItem(string serverName, string databaseName, string environmentName, int color)
        {
            m_serverName = serverName;
            m_databaseName = databaseName;
            m_environmentName = environmentName;
            m_color = color;
        }

        public string ServerName
        {
            get
            {
                return m_serverName;
            }
            set
            {
                m_serverName = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return m_databaseName;
            }
            set
            {
                m_databaseName = value;
            }
        }

        public string EnvironmentName
        {
            get
            {
                return m_environmentName;
            }
            set
            {
                m_environmentName = value;
            }
        }

        public int Color
        {
            get
            {
                return m_color;
            }
            set
            {
                m_color = value;
            }
        }
    }
}
