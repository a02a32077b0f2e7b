/*
 * Defines the library-independent data types: SNMPVariable, which is one OID with a text value,
 * and TrapInfo, which holds the twelve text fields that SNMPHelper maps to and from the OID_
 * constants.
 */
namespace SelsaRen.Monitoring.SNMP
{
    public class SNMPVariable
    {
        #region - Constructors
        /// <summary>
        /// Each constructor sets only one OID form and leaves the other null; SNMPHelper.Transform
        /// uses the text form whenever it is non-empty.
        /// </summary>
        public SNMPVariable(string OID, string Value = "")
        {
            m_OIDStr = OID;
            m_Value = Value;
        }

        public SNMPVariable(uint[] OID, string Value = "")
        {
            m_OIDUint = OID;
            m_Value = Value;
        }
        #endregion - Constructors

        #region - Get/set value
        private string m_OIDStr = null;
        private uint[] m_OIDUint = null;
        /// <summary>
        /// Starts empty, but the setter and constructors accept null, which Transform sends as an
        /// empty string.
        /// </summary>
        private string m_Value = "";

        public string OIDStr
        {
            get
            {
                return m_OIDStr;
            }
            set
            {
                m_OIDStr = value;
            }
        }

        public uint[] OIDUint
        {
            get
            {
                return m_OIDUint;
            }
            set
            {
                m_OIDUint = value;
            }
        }

        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }
        #endregion - Get/set value
    }

    /// <summary>
    /// Fields are null until set, and ParseTrapInfo fills only those whose OID arrived.
    /// </summary>
    public class TrapInfo
    {
        public string Machine { get; set; }
        public string Instance { get; set; }
        public string Device { get; set; }
        public string Database { get; set; }
        public string Table { get; set; }
        public string Metric { get; set; }
        public string MetricDescription { get; set; }
        public string Value { get; set; }
        public string TimeStamp { get; set; }
        public string Severity { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
    }
}
