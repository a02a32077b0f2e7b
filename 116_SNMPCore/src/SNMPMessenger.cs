using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using Lextm.SharpSnmpLib.Objects;
using Lextm.SharpSnmpLib.Security;
using System.Collections.Generic;

namespace SNMPCore
{
    /// <summary>
    /// Represents SNMP messenger and its parameters
    /// </summary>
    public class SNMPMessenger
    {
        /// <summary>
        /// Sends SNMP trap with binding variables
        /// </summary>
        /// <param name="TrapContent">Variables to be sent</param>
        /// <param name="IpTarget">Destination IP</param>
        /// <param name="Port">Destination port</param>
        /// <param name="Community">Destination community</param>
        /// <param name="Version">SNMP version</param>
        public static void Trap(List<SNMPVariable> TrapContent, string IpTarget = SNMPDefaults.LOCALHOST, int Port = SNMPDefaults.PORT, string Community = SNMPDefaults.COMMUNITY, ProtocolVersion Version = SNMPDefaults.VERSION)
        {
            // Throws FormatException unless IpTarget is a literal IP address; host names are not
            // resolved.
            IPAddress ip = IPAddress.Parse(IpTarget);
            List<Variable> vars = SNMPHelper.Transform(TrapContent);

            if (Version == ProtocolVersion.V1)
            {
                // Version 1 traps always carry loopback as agent address, generic code ColdStart,
                // specific code 0 and timestamp 0.
                Messenger.SendTrapV1(new IPEndPoint(ip, Port), IPAddress.Loopback, new OctetString(Community),
                    SNMPDefaults.ENTERPRISE, GenericCode.ColdStart, SNMPDefaults.SPECIFIC, SNMPDefaults.TIMESTAMP, vars);
            }
            else if (Version == ProtocolVersion.V2)
            {
                // Version 2 traps use request id 0 and timestamp 0, with the enterprise OID as the
                // trap OID.
                Messenger.SendTrapV2(0, VersionCode.V2, new IPEndPoint(ip, Port), new OctetString(Community),
                    SNMPDefaults.ENTERPRISE, 0, vars);
            }
        }

        /// <summary>
        /// Sends SNMP trap with only destination informations
        /// </summary>
        /// <param name="IpTarget">Destination IP</param>
        /// <param name="Port">Destination port</param>
        /// <param name="Community">Destination community</param>
        /// <param name="Version">SNMP version</param>
        public static void Trap(string IpTarget = SNMPDefaults.LOCALHOST, int Port = SNMPDefaults.PORT, string Community = SNMPDefaults.COMMUNITY, ProtocolVersion Version = SNMPDefaults.VERSION)
        {
            // Sends a trap with no bindings; a receiver gets TrapVariables as null for it.
            Trap(new List<SNMPVariable>(), IpTarget, Port, Community, Version);
        }

        /// <summary>
        /// Sends SNMP trap with TrapInfo structure
        /// </summary>
        /// <param name="Info">TrapInfo structure to be sent in trap</param>
        /// <param name="IpTarget">Destination IP</param>
        /// <param name="Port">Destination port</param>
        /// <param name="Community">Destination community</param>
        /// <param name="Version">SNMP version</param>
        public static void Trap(TrapInfo Info, string IpTarget = SNMPDefaults.LOCALHOST, int Port = SNMPDefaults.PORT, string Community = SNMPDefaults.COMMUNITY, ProtocolVersion Version = SNMPDefaults.VERSION)
        {
            // Sends all twelve TrapInfo fields, so the receiver can rebuild every field through
            // GetTrapInfo.
            Trap(SNMPHelper.TransformTrapInfo(Info), IpTarget, Port, Community, Version);
        }
    }
}
