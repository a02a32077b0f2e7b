namespace SNMPCore
{
    /// <summary>
    /// Provides query and value binding
    /// </summary>
    public class SNMPVariable
    {
        /// <summary>
        /// Only one OID form is set by each constructor; Transform prefers OIDStr when both are
        /// set.
        /// </summary>
        string m_OIDStr;
        /// <summary>
        /// OID of bind
        /// </summary>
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

        uint[] m_OIDUint;
        /// <summary>
        /// OID of bind
        /// </summary>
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

        /// <summary>
        /// Starts empty, but either constructor may set it to null when null is passed in.
        /// </summary>
        string m_Value = "";
        /// <summary>
        /// Value of bind
        /// </summary>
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

        /// <summary>
        /// Creates new SNMP bind
        /// </summary>
        /// <param name="OID">OID of bind</param>
        /// <param name="Value">Value of bind</param>
        public SNMPVariable(string OID,string Value = "")
        {
            m_OIDStr = OID;
            m_Value = Value;
        }

        /// <summary>
        /// Creates new SNMP bind
        /// </summary>
        /// <param name="OID">OID of bind</param>
        /// <param name="Value">Value of bind</param>
        public SNMPVariable(uint[] OID, string Value = "")
        {
            m_OIDUint = OID;
            m_Value = Value;
        }
    }
}
