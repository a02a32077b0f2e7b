// Stand-in for SharpSnmpLib (not served): the agent pipeline that hands received traps to their handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Lextm.SharpSnmpLib.Messaging;

namespace Lextm.SharpSnmpLib.Pipeline
{
    public interface IMessageHandler
    {
        void Handle(ISnmpMessage message, IPEndPoint sender, ObjectStore store);
    }

    public sealed class TrapV1MessageReceivedEventArgs : EventArgs
    {
        public TrapV1MessageReceivedEventArgs(IPEndPoint sender, TrapV1Message message)
        {
            Sender = sender;
            TrapV1Message = message;
        }

        public IPEndPoint Sender { get; }

        public TrapV1Message TrapV1Message { get; }
    }

    public sealed class TrapV2MessageReceivedEventArgs : EventArgs
    {
        public TrapV2MessageReceivedEventArgs(IPEndPoint sender, TrapV2Message message)
        {
            Sender = sender;
            TrapV2Message = message;
        }

        public IPEndPoint Sender { get; }

        public TrapV2Message TrapV2Message { get; }
    }

    public sealed class TrapV1MessageHandler : IMessageHandler
    {
        public event EventHandler<TrapV1MessageReceivedEventArgs> MessageReceived;

        public void Handle(ISnmpMessage message, IPEndPoint sender, ObjectStore store)
        {
            MessageReceived?.Invoke(this, new TrapV1MessageReceivedEventArgs(sender, (TrapV1Message)message));
        }
    }

    public sealed class TrapV2MessageHandler : IMessageHandler
    {
        public event EventHandler<TrapV2MessageReceivedEventArgs> MessageReceived;

        public void Handle(ISnmpMessage message, IPEndPoint sender, ObjectStore store)
        {
            MessageReceived?.Invoke(this, new TrapV2MessageReceivedEventArgs(sender, (TrapV2Message)message));
        }
    }

    /// <summary>Maps a version ("v1", "v2", "*") and a command ("TRAPV1", "TRAPV2", "*") to a handler.</summary>
    public sealed class HandlerMapping
    {
        private readonly string[] m_versions;
        private readonly string m_command;

        public HandlerMapping(string version, string command, IMessageHandler handler)
        {
            m_versions = (version ?? "*").ToUpperInvariant().Split(',').Select(v => v.Trim()).ToArray();
            m_command = (command ?? "*").ToUpperInvariant();
            Handler = handler;
        }

        public IMessageHandler Handler { get; }

        public bool CanHandle(ISnmpMessage message)
        {
            string version = message.Version == VersionCode.V1 ? "V1" : "V2";
            string command = message is TrapV1Message ? "TRAPV1" : message is TrapV2Message ? "TRAPV2" : string.Empty;
            return (m_versions.Contains("*") || m_versions.Contains(version)) && (m_command == "*" || m_command == command);
        }
    }

    public sealed class MessageHandlerFactory
    {
        private readonly HandlerMapping[] m_mappings;

        public MessageHandlerFactory(HandlerMapping[] mappings)
        {
            m_mappings = mappings ?? throw new ArgumentNullException(nameof(mappings));
        }

        public IMessageHandler GetHandler(ISnmpMessage message)
        {
            return m_mappings.FirstOrDefault(m => m.CanHandle(message))?.Handler;
        }
    }

    public sealed class ObjectStore
    {
    }

    public interface IMembershipProvider
    {
        bool AuthenticateRequest(ISnmpMessage message);
    }

    public sealed class Version1MembershipProvider : IMembershipProvider
    {
        private readonly OctetString m_get;
        private readonly OctetString m_set;

        public Version1MembershipProvider(OctetString getCommunity, OctetString setCommunity)
        {
            m_get = getCommunity;
            m_set = setCommunity;
        }

        public bool AuthenticateRequest(ISnmpMessage message)
        {
            return message.Version == VersionCode.V1 && (message.Community.Equals(m_get) || message.Community.Equals(m_set));
        }
    }

    public sealed class Version2MembershipProvider : IMembershipProvider
    {
        private readonly OctetString m_get;
        private readonly OctetString m_set;

        public Version2MembershipProvider(OctetString getCommunity, OctetString setCommunity)
        {
            m_get = getCommunity;
            m_set = setCommunity;
        }

        public bool AuthenticateRequest(ISnmpMessage message)
        {
            return message.Version == VersionCode.V2 && (message.Community.Equals(m_get) || message.Community.Equals(m_set));
        }
    }

    public sealed class ComposedMembershipProvider : IMembershipProvider
    {
        private readonly IMembershipProvider[] m_providers;

        public ComposedMembershipProvider(IMembershipProvider[] providers)
        {
            m_providers = providers ?? throw new ArgumentNullException(nameof(providers));
        }

        public bool AuthenticateRequest(ISnmpMessage message)
        {
            return m_providers.Any(p => p.AuthenticateRequest(message));
        }
    }

    public sealed class SnmpApplicationFactory
    {
        public SnmpApplicationFactory(ObjectStore store, IMembershipProvider membershipProvider, MessageHandlerFactory factory)
        {
            Store = store;
            MembershipProvider = membershipProvider;
            Factory = factory;
        }

        internal ObjectStore Store { get; }

        internal IMembershipProvider MembershipProvider { get; }

        internal MessageHandlerFactory Factory { get; }
    }

    public sealed class EngineGroup
    {
    }

    /// <summary>Receives messages through its listener and passes each authenticated one to its handler.</summary>
    public sealed class SnmpEngine : IDisposable
    {
        private readonly SnmpApplicationFactory m_factory;

        public SnmpEngine(SnmpApplicationFactory factory, Listener listener, EngineGroup group)
        {
            m_factory = factory ?? throw new ArgumentNullException(nameof(factory));
            Listener = listener ?? throw new ArgumentNullException(nameof(listener));
            Group = group;
            Listener.MessageReceived += ListenerMessageReceived;
        }

        public Listener Listener { get; }

        public EngineGroup Group { get; }

        public bool Active => Listener.Active;

        public void Start()
        {
            Listener.Start();
        }

        public void Stop()
        {
            Listener.Stop();
        }

        public void Dispose()
        {
            Listener.MessageReceived -= ListenerMessageReceived;
            Listener.Dispose();
        }

        private void ListenerMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (!m_factory.MembershipProvider.AuthenticateRequest(e.Message))
            {
                return;
            }

            m_factory.Factory.GetHandler(e.Message)?.Handle(e.Message, e.Sender, m_factory.Store);
        }
    }
}
