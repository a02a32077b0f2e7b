using System;
using System.Net;
using System.Collections.Generic;
using System.Net.Sockets;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;

namespace SNMPCore
{
    /// <summary>
    /// Carries the sender, version and bindings of one received trap.
    /// </summary>
    public class TrappedEventArgs : EventArgs
    {
        //Get generic trap information
        public TrapInfo GetTrapInfo()
        {
            // Returns null when the trap had no bindings.
            return SNMPHelper.ParseTrapInfo(TrapVariables);
        }

        /// <summary>
        /// Port of sender
        /// </summary>
        public int Port { get; internal set; }

        /// <summary>
        /// Address of sender
        /// </summary>
        public IPAddress Address { get; internal set; }

        /// <summary>
        /// Version of trap recieved
        /// </summary>
        public ProtocolVersion Version { get; internal set; }

        /// <summary>
        /// Timestamp of received trap
        /// </summary>
        public uint TimeStamp { get; internal set; }

        internal ISnmpMessage InternalMessage { get; set; }

        /// <summary>
        /// Variables recieved with trap
        /// </summary>
        public List<SNMPVariable> TrapVariables { get; internal set; }

        //Make string of all informations from event
        public override string ToString()
        {
            // Throws if Address is null; fields are joined by a newline followed by a comma.
            return Address.ToString() + "\n," + Port + "\n," + Version + "\n," + TimeStamp;
        }
    }
}
