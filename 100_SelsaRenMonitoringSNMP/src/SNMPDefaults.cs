/*
 * Holds the constants shared by sending and receiving traps: the default community, target
 * address, port and version, the enterprise OID, and the dotted OID text for each TrapInfo field.
 * SNMPHelper uses the OID text both to build outgoing variables and to match incoming ones.
 */
using Lextm.SharpSnmpLib;

namespace SelsaRen.Monitoring.SNMP
{
    public enum ProtocolVersion { V1 = 0, V2 = 1};

    public class SNMPDefaults
    {
        public const string COMMUNITY = "public";
        public const string LOCALHOST = "127.0.0.1";
        public const int PORT = 162;
        public const ProtocolVersion VERSION = ProtocolVersion.V1;

        /// <summary>
        /// A new instance is built on each read because an ObjectIdentifier is a class instance and
        /// cannot be a const. SNMPMessenger passes it as the enterprise OID of every trap.
        /// </summary>
        internal static ObjectIdentifier ENTERPRISE
        {
            get { return new ObjectIdentifier(new uint[] { 1, 3, 6, 1, 4, 1, 47019 }); }
        }
        public const int SPECIFIC = 0;
        public const uint TIMESTAMP = 0;

        #region - Variables OID
        public const string OID_Machine = ".1.3.6.1.4.1.47019.1.1.1";
        public const string OID_Instance = ".1.3.6.1.4.1.47019.1.1.2";
        public const string OID_Device = ".1.3.6.1.4.1.47019.1.1.3";
        public const string OID_Database = ".1.3.6.1.4.1.47019.1.1.4";
        public const string OID_Table = ".1.3.6.1.4.1.47019.1.1.5";
        public const string OID_Metric = ".1.3.6.1.4.1.47019.1.1.6";
        public const string OID_MetricDescription = ".1.3.6.1.4.1.47019.1.1.7";
        public const string OID_Value = ".1.3.6.1.4.1.47019.1.1.8";
        public const string OID_TimeStamp = ".1.3.6.1.4.1.47019.1.1.9";
        public const string OID_Severity = ".1.3.6.1.4.1.47019.1.1.10";
        public const string OID_Description = ".1.3.6.1.4.1.47019.1.1.11";
        public const string OID_Comments = ".1.3.6.1.4.1.47019.1.1.12";
        #endregion - Variables OID
    }
}
