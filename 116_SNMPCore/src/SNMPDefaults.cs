using Lextm.SharpSnmpLib;

namespace SNMPCore
{
    /// <summary>
    /// Default SNMP configurations and settings
    /// </summary>
    public class SNMPDefaults
    {
        /// <summary>
        /// Default SNMP port
        /// </summary>
        public const int PORT = 162;

        /// <summary>
        /// Default localhost IP
        /// </summary>
        public const string LOCALHOST = "127.0.0.1";

        /// <summary>
        /// Default community name
        /// </summary>
        public const string COMMUNITY = "public";

        /// <summary>
        /// Default protocol version
        /// </summary>
        public const ProtocolVersion VERSION = ProtocolVersion.V1;

        /// <summary>
        /// Default specific trap
        /// </summary>
        public const int SPECIFIC = 0;

        /// <summary>
        /// Default timestamp
        /// </summary>
        public const uint TIMESTAMP = 0;

        /// <summary>
        /// SNMP tree enterprise
        /// </summary>
        /// <returns>ObjectIdentifier with OID</returns>
        internal static ObjectIdentifier ENTERPRISE
        {
            get
            {
               // Kept equal to the prefix of the OID_ strings below; a new instance is built on
               // each access.
               return new ObjectIdentifier(new uint[] { 1, 3, 6, 1, 4, 1, 47019 });
            }
        }

        //SNMP trap binding OIDs
        /// <summary>
        /// OID for server machine name
        /// </summary>
        public const string OID_Machine = ".1.3.6.1.4.1.47019.1.1.1";

        /// <summary>
        /// OID for SQL Server instance name
        /// </summary>
        public const string OID_Instance = ".1.3.6.1.4.1.47019.1.1.2";

        /// <summary>
        /// OID for device name
        /// </summary>
        public const string OID_Device = ".1.3.6.1.4.1.47019.1.1.3";

        /// <summary>
        /// OID for SQL Server database name
        /// </summary>
        public const string OID_Database = ".1.3.6.1.4.1.47019.1.1.4";

        /// <summary>
        /// OID for table name
        /// </summary>
        public const string OID_Table = ".1.3.6.1.4.1.47019.1.1.5";

        /// <summary>
        /// OID for metric name
        /// </summary>
        public const string OID_Metric = ".1.3.6.1.4.1.47019.1.1.6";

        /// <summary>
        /// OID for metric description
        /// </summary>
        public const string OID_MetricDescription = ".1.3.6.1.4.1.47019.1.1.7";

        /// <summary>
        /// OID for metric value
        /// </summary>
        public const string OID_Value = ".1.3.6.1.4.1.47019.1.1.8";

        /// <summary>
        /// OID for metric timestamp
        /// </summary>
        public const string OID_TimeStamp = ".1.3.6.1.4.1.47019.1.1.9";

        /// <summary>
        /// OID for metric severity
        /// </summary>
        public const string OID_Severity = ".1.3.6.1.4.1.47019.1.1.10";

        /// <summary>
        /// OID for metric state description
        /// </summary>
        public const string OID_Description = ".1.3.6.1.4.1.47019.1.1.11";

        /// <summary>
        /// OID for metric initial details
        /// </summary>
        public const string OID_Comments = ".1.3.6.1.4.1.47019.1.1.12";
    }
}
