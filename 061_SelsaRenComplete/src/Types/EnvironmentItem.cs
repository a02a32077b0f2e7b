/*
 * Names an environment and pairs it with a colour held as a plain int. Both values are settable
 * after construction.
 */
namespace SelsaRen.Complete.Types
{
    public class EnvironmentItem
    {
        private string m_environmentName;
        private int m_color;

        /// <summary>
        /// Leaves the name null and the colour 0 until the setters run.
        /// </summary>
        public EnvironmentItem()
        {
        }

        public EnvironmentItem(string environmentName, int color)
        {
            m_environmentName = environmentName;
            m_color = color;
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
