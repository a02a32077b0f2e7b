/*
 * Sends one SNMP trap to a host and port, and every overload feeds into the first one. The
 * parameterless overload sends no variables, and the TrapInfo overload sends all twelve of its
 * fields. Variables pass through SNMPHelper.Transform before sending.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;

namespace SelsaRen.Monitoring.SNMP
{
    public class SNMPMessenger
    {
        #region - SNMP trapping functions
        public static void Trap(List<SNMPVariable> TrapContent, string IpTarget = SNMPDefaults.LOCALHOST, int Port = SNMPDefaults.PORT, string Community = SNMPDefaults.COMMUNITY, ProtocolVersion Version = ProtocolVersion.V1)
        {
            //Parse IP & variables
            IPAddress Target = IPAddress.Parse(IpTarget);
            List<Variable> TrapVariables = SNMPHelper.Transform(TrapContent);

            //Send according to version
            if (Version == ProtocolVersion.V1)
            {
                // v1 traps report the loopback address as the agent, use generic code ColdStart,
                // and carry zero for both the specific code and the timestamp.
                Messenger.SendTrapV1(new IPEndPoint(Target, Port), IPAddress.Loopback, new OctetString(Community), SNMPDefaults.ENTERPRISE, GenericCode.ColdStart, SNMPDefaults.SPECIFIC, SNMPDefaults.TIMESTAMP, TrapVariables);
            } else if (Version == ProtocolVersion.V2)
            {
                // v2 traps use request id 0 and carry ENTERPRISE as the trap OID; a Version value
                // other than V1 or V2 sends nothing.
                Messenger.SendTrapV2(0, VersionCode.V2, new IPEndPoint(Target, Port), new OctetString(Community), SNMPDefaults.ENTERPRISE, SNMPDefaults.TIMESTAMP, TrapVariables);
            }
        }

        public static void Trap(string IpTarget = SNMPDefaults.LOCALHOST, int Port = SNMPDefaults.PORT, string Community = SNMPDefaults.COMMUNITY, ProtocolVersion Version = ProtocolVersion.V1)
        {
            Trap(new List<SNMPVariable>(), IpTarget, Port, Community, Version);
        }

        public static void Trap(TrapInfo Info, string IpTarget = SNMPDefaults.LOCALHOST, int Port = SNMPDefaults.PORT, string Community = SNMPDefaults.COMMUNITY, ProtocolVersion Version = ProtocolVersion.V1)
        {
            Trap(SNMPHelper.TransformTrapInfo(Info), IpTarget, Port, Community, Version);
        }
        #endregion - SNMP trapping functions
    }
}
