// Stand-in for SharpSnmpLib (not served): SNMP v1/v2c trap messages, sending them over UDP and receiving them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lextm.SharpSnmpLib.Messaging
{
    public interface ISnmpPdu
    {
        SnmpType TypeCode { get; }

        IList<Variable> Variables { get; }
    }

    public sealed class TrapPdu : ISnmpPdu
    {
        internal TrapPdu(SnmpType typeCode, IList<Variable> variables)
        {
            TypeCode = typeCode;
            Variables = variables;
        }

        public SnmpType TypeCode { get; }

        public IList<Variable> Variables { get; }
    }

    public sealed class Scope
    {
        internal Scope(ISnmpPdu pdu)
        {
            Pdu = pdu;
        }

        public ISnmpPdu Pdu { get; }
    }

    public interface ISnmpMessage
    {
        VersionCode Version { get; }

        OctetString Community { get; }

        Scope Scope { get; }

        byte[] ToBytes();
    }

    public sealed class TrapV1Message : ISnmpMessage
    {
        public TrapV1Message(VersionCode version, IPAddress agent, OctetString community, ObjectIdentifier enterprise, GenericCode generic, int specific, uint time, IList<Variable> variables)
        {
            Version = version;
            AgentAddress = agent;
            Community = community;
            Enterprise = enterprise;
            Generic = generic;
            Specific = specific;
            TimeStamp = time;
            Scope = new Scope(new TrapPdu(SnmpType.TrapV1Pdu, variables ?? new List<Variable>()));
        }

        public VersionCode Version { get; }

        public IPAddress AgentAddress { get; }

        public OctetString Community { get; }

        public ObjectIdentifier Enterprise { get; }

        public GenericCode Generic { get; }

        public int Specific { get; }

        public uint TimeStamp { get; }

        public Scope Scope { get; }

        public byte[] ToBytes()
        {
            var pdu = Ber.Tlv(SnmpType.TrapV1Pdu, Ber.Concat(
                Enterprise.ToBytes(),
                new IP(AgentAddress).ToBytes(),
                new Integer32((int)Generic).ToBytes(),
                new Integer32(Specific).ToBytes(),
                new TimeTicks(TimeStamp).ToBytes(),
                Ber.EncodeVariables(Scope.Pdu.Variables)));

            return Ber.Tlv(SnmpType.Sequence, Ber.Concat(new Integer32((int)Version).ToBytes(), Community.ToBytes(), pdu));
        }
    }

    public sealed class TrapV2Message : ISnmpMessage
    {
        internal static readonly ObjectIdentifier SysUpTime = new ObjectIdentifier(new uint[] { 1, 3, 6, 1, 2, 1, 1, 3, 0 });
        internal static readonly ObjectIdentifier SnmpTrapOid = new ObjectIdentifier(new uint[] { 1, 3, 6, 1, 6, 3, 1, 1, 4, 1, 0 });

        public TrapV2Message(int requestId, VersionCode version, OctetString community, ObjectIdentifier enterprise, uint time, IList<Variable> variables)
        {
            RequestId = requestId;
            Version = version;
            Community = community;
            Enterprise = enterprise;
            TimeStamp = time;
            Scope = new Scope(new TrapPdu(SnmpType.TrapV2Pdu, variables ?? new List<Variable>()));
        }

        public int RequestId { get; }

        public VersionCode Version { get; }

        public OctetString Community { get; }

        public ObjectIdentifier Enterprise { get; }

        public uint TimeStamp { get; }

        /// <summary>The variables of the trap, without the leading sysUpTime and snmpTrapOID bindings.</summary>
        public Scope Scope { get; }

        public byte[] ToBytes()
        {
            var all = new List<Variable> { new Variable(SysUpTime, new TimeTicks(TimeStamp)), new Variable(SnmpTrapOid, Enterprise) };
            all.AddRange(Scope.Pdu.Variables);
            var pdu = Ber.Tlv(SnmpType.TrapV2Pdu, Ber.Concat(
                new Integer32(RequestId).ToBytes(),
                new Integer32(0).ToBytes(),
                new Integer32(0).ToBytes(),
                Ber.EncodeVariables(all)));

            return Ber.Tlv(SnmpType.Sequence, Ber.Concat(new Integer32((int)Version).ToBytes(), Community.ToBytes(), pdu));
        }
    }

    public static class MessageFactory
    {
        /// <summary>Decodes one v1 or v2c trap datagram.</summary>
        public static ISnmpMessage ParseMessage(byte[] buffer)
        {
            var message = Ber.ReadAll(buffer);
            if (message.Count != 1 || message[0].Key != (byte)SnmpType.Sequence)
            {
                throw new FormatException("Not an SNMP message");
            }

            var parts = Ber.ReadAll(message[0].Value);
            var version = (VersionCode)Ber.ToInteger(parts[0].Value, false);
            var community = new OctetString(parts[1].Value);
            var pdu = Ber.ReadAll(parts[2].Value);

            switch ((SnmpType)parts[2].Key)
            {
                case SnmpType.TrapV1Pdu:
                    return new TrapV1Message(version,
                        new IPAddress(pdu[1].Value),
                        community,
                        ObjectIdentifier.Decode(pdu[0].Value),
                        (GenericCode)Ber.ToInteger(pdu[2].Value, false),
                        (int)Ber.ToInteger(pdu[3].Value, false),
                        (uint)Ber.ToInteger(pdu[4].Value, true),
                        Ber.DecodeVariables(pdu[5].Value));
                case SnmpType.TrapV2Pdu:
                    var variables = Ber.DecodeVariables(pdu[3].Value);
                    uint time = 0;
                    ObjectIdentifier enterprise = null;
                    if (variables.Count > 0 && variables[0].Id.Equals(TrapV2Message.SysUpTime) && variables[0].Data is TimeTicks ticks)
                    {
                        time = ticks.Value;
                        variables.RemoveAt(0);
                    }

                    if (variables.Count > 0 && variables[0].Id.Equals(TrapV2Message.SnmpTrapOid))
                    {
                        enterprise = variables[0].Data as ObjectIdentifier;
                        variables.RemoveAt(0);
                    }

                    return new TrapV2Message((int)Ber.ToInteger(pdu[0].Value, false), version, community, enterprise, time, variables);
            }

            throw new FormatException(string.Format("Unsupported SNMP PDU 0x{0:X2}", parts[2].Key));
        }
    }

    public static class Messenger
    {
        public static void SendTrapV1(EndPoint receiver, IPAddress agent, OctetString community, ObjectIdentifier enterprise, GenericCode generic, int specific, uint timestamp, IList<Variable> variables)
        {
            Send(receiver, new TrapV1Message(VersionCode.V1, agent, community, enterprise, generic, specific, timestamp, variables));
        }

        public static void SendTrapV2(int requestId, VersionCode version, EndPoint receiver, OctetString community, ObjectIdentifier enterprise, uint timestamp, IList<Variable> variables)
        {
            if (version == VersionCode.V1)
            {
                throw new ArgumentException("SNMP v1 has no v2 trap", nameof(version));
            }

            Send(receiver, new TrapV2Message(requestId, version, community, enterprise, timestamp, variables));
        }

        private static void Send(EndPoint receiver, ISnmpMessage message)
        {
            var target = (IPEndPoint)receiver;
            var bytes = message.ToBytes();
            using (var udp = new UdpClient(target.AddressFamily))
            {
                udp.Send(bytes, bytes.Length, target);
            }
        }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(IPEndPoint sender, ISnmpMessage message, IPEndPoint binding)
        {
            Sender = sender;
            Message = message;
            Binding = binding;
        }

        public IPEndPoint Sender { get; }

        public ISnmpMessage Message { get; }

        public IPEndPoint Binding { get; }
    }

    /// <summary>Receives datagrams on its UDP bindings and raises MessageReceived for each SNMP message.</summary>
    public sealed class Listener : IDisposable
    {
        private readonly List<IPEndPoint> m_endpoints = new List<IPEndPoint>();
        private readonly List<UdpClient> m_clients = new List<UdpClient>();
        private readonly List<Thread> m_threads = new List<Thread>();

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public event EventHandler<ExceptionRaisedEventArgs> ExceptionRaised;

        public bool Active { get; private set; }

        public IList<IPEndPoint> Bindings => m_endpoints.AsReadOnly();

        public void AddBinding(IPEndPoint endpoint)
        {
            if (Active)
            {
                throw new InvalidOperationException("Must be called when Active == false");
            }

            m_endpoints.Add(endpoint);
        }

        public void Start()
        {
            if (Active)
            {
                return;
            }

            foreach (var endpoint in m_endpoints)
            {
                var client = new UdpClient(endpoint);
                var thread = new Thread(() => Receive(client, endpoint)) { IsBackground = true, Name = "SNMP listener " + endpoint };
                m_clients.Add(client);
                m_threads.Add(thread);
            }

            Active = true;
            m_threads.ForEach(t => t.Start());
        }

        public void Stop()
        {
            if (!Active)
            {
                return;
            }

            Active = false;
            m_clients.ForEach(c => c.Close());
            m_threads.ForEach(t => t.Join(1000));
            m_clients.Clear();
            m_threads.Clear();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Receive(UdpClient client, IPEndPoint binding)
        {
            while (Active)
            {
                IPEndPoint sender = null;
                byte[] buffer;
                try
                {
                    buffer = client.Receive(ref sender);
                }
                catch (Exception) when (!Active)
                {
                    return;
                }
                catch (SocketException ex)
                {
                    ExceptionRaised?.Invoke(this, new ExceptionRaisedEventArgs(ex));
                    continue;
                }

                ISnmpMessage message;
                try
                {
                    message = MessageFactory.ParseMessage(buffer);
                }
                catch (Exception ex)
                {
                    ExceptionRaised?.Invoke(this, new ExceptionRaisedEventArgs(ex));
                    continue;
                }

                MessageReceived?.Invoke(this, new MessageReceivedEventArgs(sender, message, binding));
            }
        }
    }

    public sealed class ExceptionRaisedEventArgs : EventArgs
    {
        public ExceptionRaisedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
