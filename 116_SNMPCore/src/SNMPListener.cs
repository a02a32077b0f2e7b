/*
 * Receives SNMP v1 and v2 traps on one endpoint through a SharpSnmpLib SnmpEngine and re-raises
 * each one as a TrappedEventArgs on m_Trapped. Listen builds the pipeline: one trap handler per
 * version, a membership check on the community name, and an engine bound to the endpoint. The
 * handlers then feed WatcherTrapV1Received or WatcherTrapV2Received, which convert the bindings
 * with SNMPHelper. StopListening disposes and clears the engine, so it needs a prior Listen.
 */
using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using Lextm.SharpSnmpLib.Objects;
using Lextm.SharpSnmpLib.Security;
using Lextm.SharpSnmpLib.Pipeline;

namespace SNMPCore
{
    public class SNMPListener
    {
        public delegate void TrappedEventHandler(object sender, TrappedEventArgs e);
        public event TrappedEventHandler m_Trapped;
        SnmpEngine m_Engine;

        public void Listen(IPEndPoint EndPoint = null, string Community = SNMPDefaults.COMMUNITY)
        {
            // With no endpoint, listens on every local interface at SNMPDefaults.PORT (162).
            if (EndPoint == null)
                EndPoint = new IPEndPoint(IPAddress.Any,SNMPDefaults.PORT);

            TrapV1MessageHandler v1TrapHandler = new TrapV1MessageHandler();
            v1TrapHandler.MessageReceived += WatcherTrapV1Received;
            // Each mapping routes messages of the given version and command name to its handler,
            // whose MessageReceived event is wired to the matching Watcher method.
            HandlerMapping v1Mapping = new HandlerMapping("v1", "TRAPV1", v1TrapHandler);

            TrapV2MessageHandler v2TrapHandler = new TrapV2MessageHandler();
            v2TrapHandler.MessageReceived += WatcherTrapV2Received;
            HandlerMapping v2Mapping = new HandlerMapping("v2", "TRAPV2", v2TrapHandler);

            // SNMP application factory
            ObjectStore store = new ObjectStore();
            // The same community string is given as both provider arguments, and composing the v1
            // and v2 providers lets traps of either version pass the community check.
            Version1MembershipProvider membersProvider1 = new Version1MembershipProvider(new OctetString(Community), new OctetString(Community));
            Version2MembershipProvider membersProvider2 = new Version2MembershipProvider(new OctetString(Community), new OctetString(Community));
            ComposedMembershipProvider composedMembershipProvider = new ComposedMembershipProvider(new IMembershipProvider[] { membersProvider1, membersProvider2 });
            MessageHandlerFactory messageHandlerFactory = new MessageHandlerFactory(new[] { v1Mapping, v2Mapping });
            SnmpApplicationFactory factory = new SnmpApplicationFactory(store, composedMembershipProvider, messageHandlerFactory);

            // m_Engine is the only state kept between Listen and StopListening.
            m_Engine = new SnmpEngine(factory, new Listener(), new EngineGroup());
            m_Engine.Listener.AddBinding(EndPoint);
            m_Engine.Start();
        }

        public void StopListening()
        {
            // Requires the engine created by Listen; afterwards m_Engine is null until Listen is
            // called again.
            m_Engine.Stop();
            m_Engine.Dispose();
            m_Engine = null;
        }

        void WatcherTrapV1Received(object sender, TrapV1MessageReceivedEventArgs e)
        {
            // Without subscribers the trap is dropped without conversion.
            if (m_Trapped != null)
            {
                TrappedEventArgs args = new TrappedEventArgs();
                args.InternalMessage = e.TrapV1Message;
                args.Port = e.Sender.Port;
                args.Address = e.Sender.Address;
                args.Version = ProtocolVersion.V1;
                args.TimeStamp = e.TrapV1Message.TimeStamp;
                // Bindings are copied into a list for SNMPHelper.Transform; a trap with no
                // bindings leaves TrapVariables null.
                List<Variable> vars = e.TrapV1Message.Scope.Pdu.Variables.ToList();
                args.TrapVariables = SNMPHelper.Transform(vars);
                m_Trapped(this, args);
            }
        }

        void WatcherTrapV2Received(object sender, TrapV2MessageReceivedEventArgs e)
        {
            // Same conversion as the v1 handler, except that Version is V2 and the message is a
            // TrapV2Message.
            if (m_Trapped != null)
            {
                TrappedEventArgs args = new TrappedEventArgs();
                args.InternalMessage = e.TrapV2Message;
                args.Port = e.Sender.Port;
                args.Address = e.Sender.Address;
                args.Version = ProtocolVersion.V2;
                args.TimeStamp = e.TrapV2Message.TimeStamp;
                List<Variable> vars = e.TrapV2Message.Scope.Pdu.Variables.ToList();
                args.TrapVariables = SNMPHelper.Transform(vars);
                m_Trapped(this, args);
            }
        }
    }
}
