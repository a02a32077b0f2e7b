/*
 * Receives SNMP v1 and v2 traps on an endpoint and republishes each one as an m_Trapped event
 * carrying TrappedEventArgs. Listen builds a SharpSnmpLib pipeline, keeps the engine in m_Engine
 * and starts it. The engine then calls WatcherTrapV1Received or WatcherTrapV2Received for each
 * trap, and these convert the variables through SNMPHelper. StopListening needs a prior Listen,
 * because it uses m_Engine and then clears it.
 */
using System;
using System.Net;
using System.Linq;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using Lextm.SharpSnmpLib.Pipeline;

namespace SelsaRen.Monitoring.SNMP
{
    public class SNMPListener
    {
        #region - Trap event handling
        public delegate void TrappedEventHandler(object sender, TrappedEventArgs e);

        public event TrappedEventHandler m_Trapped;
        #endregion - Trap event handling

        /// <summary>
        /// Set by Listen and cleared by StopListening, so it is null while not listening.
        /// </summary>
        private SnmpEngine m_Engine = null;

        #region - SNMP interfacing functions
        public void Listen(IPEndPoint EndPoint = null, string Community = SNMPDefaults.COMMUNITY)
        {
            // Without an endpoint, the listener binds all local addresses on port 162.
            if (EndPoint == null)
            {
                EndPoint = new IPEndPoint(IPAddress.Any, SNMPDefaults.PORT);
            }

            //Create version 1 message handling, specify message receive event callback
            TrapV1MessageHandler TrapV1Handler = new TrapV1MessageHandler();
            TrapV1Handler.MessageReceived += WatcherTrapV1Received;
            // Each mapping ties a version and command string to its handler, so the factory below
            // hands v1 and v2 traps to separate callbacks.
            HandlerMapping TrapV1Mapping = new HandlerMapping("v1", "TRAPV1", TrapV1Handler);

            //Create version 2 message handling, specify message receive event callback
            TrapV2MessageHandler TrapV2Handler = new TrapV2MessageHandler();
            TrapV2Handler.MessageReceived += WatcherTrapV2Received;
            HandlerMapping TrapV2Mapping = new HandlerMapping("v2", "TRAPV2", TrapV2Handler);

            ObjectStore Store = new ObjectStore();

            // The same community is given as both constructor arguments, and the composed provider
            // combines the v1 and v2 checks, so both versions are checked against that one
            // community.
            Version1MembershipProvider Membership1 = new Version1MembershipProvider(new OctetString(Community), new OctetString(Community));
            Version2MembershipProvider Membership2 = new Version2MembershipProvider(new OctetString(Community), new OctetString(Community));
            ComposedMembershipProvider Membership = new ComposedMembershipProvider(new IMembershipProvider[] { Membership1, Membership2 });
            MessageHandlerFactory Factory = new MessageHandlerFactory(new[] { TrapV1Mapping, TrapV2Mapping });

            SnmpApplicationFactory Application = new SnmpApplicationFactory(Store, Membership, Factory);

            // create engine
            m_Engine = new SnmpEngine(Application, new Listener(), new EngineGroup());
            m_Engine.Listener.AddBinding(EndPoint);
            m_Engine.Start();
        }

        public void StopListening()
        {
            m_Engine.Stop();
            m_Engine.Dispose();
            m_Engine = null;
        }
        #endregion - SNMP interfacing functions

        #region - Event handler functions
        private void WatcherTrapV1Received(object sender, TrapV1MessageReceivedEventArgs e)
        {
            // The arguments are built only when something is subscribed, so an unobserved trap
            // costs only this check.
            if (m_Trapped != null)
            {
                TrappedEventArgs Tea = new TrappedEventArgs();
                Tea.InternalMessage = e.TrapV1Message;
                Tea.Port = e.Sender.Port;
                Tea.Address = e.Sender.Address;
                Tea.Version = ProtocolVersion.V1;
                Tea.TimeStamp = e.TrapV1Message.TimeStamp;
                // TrapVariables becomes null when the trap carries no variables.
                var Vars = e.TrapV1Message.Scope.Pdu.Variables.ToList();
                Tea.TrapVariables = SNMPHelper.Transform(Vars);

                m_Trapped.Invoke(this, Tea);
            }
        }

        /// <summary>
        /// Works the same as the v1 handler, differing only in the message type and the Version
        /// tag.
        /// </summary>
        private void WatcherTrapV2Received(object sender, TrapV2MessageReceivedEventArgs e)
        {
            if (m_Trapped != null)
            {
                TrappedEventArgs Tea = new TrappedEventArgs();
                Tea.InternalMessage = e.TrapV2Message;
                Tea.Port = e.Sender.Port;
                Tea.Address = e.Sender.Address;
                Tea.Version = ProtocolVersion.V2;
                Tea.TimeStamp = e.TrapV2Message.TimeStamp;
                var Vars = e.TrapV2Message.Scope.Pdu.Variables.ToList();
                Tea.TrapVariables = SNMPHelper.Transform(Vars);

                m_Trapped.Invoke(this, Tea);
            }
        }
        #endregion - Event handler functions
    }
}
