using System;
using System.Net;
using System.Collections.Generic;
using Lextm.SharpSnmpLib.Messaging;

namespace SelsaRen.Monitoring.SNMP
{
    // The typical information included in an SNMP trap are:

    // * The time the trap was sent;

    // * The IP address of the sending agent;

    // * The port number used by the agent to send the trap;

    // * Any variables that have been configured for the monitor.

    public class TrappedEventArgs : EventArgs
    {
        #region- Getters
        /// <summary>
        /// These are set only inside this assembly, by the listener, from the received message.
        /// </summary>
        public IPAddress Address { get; internal set; }
        public int Port { get; internal set; }
        public ProtocolVersion Version { get; internal set; }
        public UInt32 TimeStamp { get; internal set; }
        /// <summary>
        /// This is null when the received trap carried no variables.
        /// </summary>
        public List<SNMPVariable> TrapVariables { get; internal set; }
        #endregion- Getters

        #region - SNMP message to TrapEventArgs transformation
        internal ISnmpMessage InternalMessage { get; set; }

        /// <summary>
        /// Gives null when there are no variables; fields whose OIDs were absent stay null.
        /// </summary>
        public TrapInfo GetTrapInfo()
        {
            return SNMPHelper.ParseTrapInfo(TrapVariables);
        }

        public override string ToString()
        {
            return this.Address.ToString() + "\n," + this.Port + "\n," + this.Version + "\n," + this.TimeStamp;
        }
        #endregion - SNMP message to TrapEventArgs transformation
    }
}
