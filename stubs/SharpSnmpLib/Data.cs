// Stand-in for SharpSnmpLib (not served): the SNMP data types the monitor's trap wrapper uses, with their BER encoding.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Lextm.SharpSnmpLib
{
    public enum SnmpType
    {
        Integer32 = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        Sequence = 0x30,
        IPAddress = 0x40,
        TimeTicks = 0x43,
        TrapV1Pdu = 0xA4,
        TrapV2Pdu = 0xA7
    }

    public enum GenericCode
    {
        ColdStart = 0,
        WarmStart = 1,
        LinkDown = 2,
        LinkUp = 3,
        AuthenticationFailure = 4,
        EgpNeighborLoss = 5,
        EnterpriseSpecific = 6
    }

    public enum VersionCode
    {
        V1 = 0,
        V2 = 1
    }

    public interface ISnmpData
    {
        SnmpType TypeCode { get; }

        byte[] ToBytes();
    }

    public sealed class OctetString : ISnmpData
    {
        private readonly byte[] m_raw;

        public OctetString(string content) : this(Encoding.UTF8.GetBytes(content ?? string.Empty)) { }

        public OctetString(byte[] raw)
        {
            m_raw = raw ?? new byte[0];
        }

        public SnmpType TypeCode => SnmpType.OctetString;

        public byte[] GetRaw() => (byte[])m_raw.Clone();

        public byte[] ToBytes() => Ber.Tlv(TypeCode, m_raw);

        public override string ToString() => Encoding.UTF8.GetString(m_raw);

        public override bool Equals(object obj) => obj is OctetString other && m_raw.SequenceEqual(other.m_raw);

        public override int GetHashCode() => ToString().GetHashCode();
    }

    public sealed class ObjectIdentifier : ISnmpData
    {
        private readonly uint[] m_ids;

        public ObjectIdentifier(uint[] ids)
        {
            if (ids == null || ids.Length < 2)
            {
                throw new ArgumentException("An object identifier needs at least two arcs", nameof(ids));
            }

            m_ids = (uint[])ids.Clone();
        }

        public ObjectIdentifier(string text) : this(Parse(text)) { }

        public SnmpType TypeCode => SnmpType.ObjectIdentifier;

        public uint[] ToNumerical() => (uint[])m_ids.Clone();

        public byte[] ToBytes()
        {
            var content = new List<byte> { (byte)(m_ids[0] * 40 + m_ids[1]) };
            foreach (var id in m_ids.Skip(2))
            {
                content.AddRange(Ber.Base128(id));
            }

            return Ber.Tlv(TypeCode, content.ToArray());
        }

        internal static ObjectIdentifier Decode(byte[] content)
        {
            var ids = new List<uint> { (uint)(content[0] / 40), (uint)(content[0] % 40) };
            uint value = 0;
            for (int i = 1; i < content.Length; i++)
            {
                value = (value << 7) | (uint)(content[i] & 0x7F);
                if ((content[i] & 0x80) == 0)
                {
                    ids.Add(value);
                    value = 0;
                }
            }

            return new ObjectIdentifier(ids.ToArray());
        }

        private static uint[] Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Empty object identifier", nameof(text));
            }

            return text.Trim().TrimStart('.').Split('.').Select(uint.Parse).ToArray();
        }

        /// <summary>Dotted form without a leading dot, e.g. "1.3.6.1".</summary>
        public override string ToString() => string.Join(".", m_ids);

        public override bool Equals(object obj) => obj is ObjectIdentifier other && m_ids.SequenceEqual(other.m_ids);

        public override int GetHashCode() => ToString().GetHashCode();
    }

    public sealed class Integer32 : ISnmpData
    {
        public Integer32(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public SnmpType TypeCode => SnmpType.Integer32;

        public byte[] ToBytes() => Ber.Tlv(TypeCode, Ber.Integer(Value));

        public int ToInt32() => Value;

        public override string ToString() => Value.ToString();
    }

    public sealed class TimeTicks : ISnmpData
    {
        public TimeTicks(uint value)
        {
            Value = value;
        }

        public uint Value { get; }

        public SnmpType TypeCode => SnmpType.TimeTicks;

        public byte[] ToBytes() => Ber.Tlv(TypeCode, Ber.Integer(Value));

        public uint ToUInt32() => Value;

        public override string ToString() => Value.ToString();
    }

    public sealed class IP : ISnmpData
    {
        public IP(IPAddress address)
        {
            Address = address;
        }

        public IPAddress Address { get; }

        public SnmpType TypeCode => SnmpType.IPAddress;

        public byte[] ToBytes() => Ber.Tlv(TypeCode, Address.GetAddressBytes());

        public override string ToString() => Address.ToString();
    }

    public sealed class Null : ISnmpData
    {
        public SnmpType TypeCode => SnmpType.Null;

        public byte[] ToBytes() => Ber.Tlv(TypeCode, new byte[0]);

        public override string ToString() => "Null";
    }

    public sealed class Variable
    {
        public Variable(uint[] id, ISnmpData data) : this(new ObjectIdentifier(id), data) { }

        public Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            Data = data ?? new Null();
        }

        public ObjectIdentifier Id { get; }

        public ISnmpData Data { get; }

        internal byte[] ToBytes() => Ber.Tlv(SnmpType.Sequence, Ber.Concat(Id.ToBytes(), Data.ToBytes()));

        public override string ToString() => string.Format("Variable: Id: {0}; Data: {1}", Id, Data);
    }

    /// <summary>BER encoding and decoding of the types above.</summary>
    internal static class Ber
    {
        public static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        public static byte[] Tlv(SnmpType type, byte[] content) => Tlv((byte)type, content);

        public static byte[] Tlv(byte tag, byte[] content)
        {
            var result = new List<byte> { tag };
            if (content.Length < 0x80)
            {
                result.Add((byte)content.Length);
            }
            else
            {
                var length = BitConverter.GetBytes(content.Length).Reverse().SkipWhile(b => b == 0).ToArray();
                result.Add((byte)(0x80 | length.Length));
                result.AddRange(length);
            }

            result.AddRange(content);
            return result.ToArray();
        }

        public static byte[] Integer(long value)
        {
            var bytes = new List<byte>(BitConverter.GetBytes(value).Reverse());
            while (bytes.Count > 1 && ((bytes[0] == 0x00 && (bytes[1] & 0x80) == 0) || (bytes[0] == 0xFF && (bytes[1] & 0x80) != 0)))
            {
                bytes.RemoveAt(0);
            }

            return bytes.ToArray();
        }

        public static long ToInteger(byte[] content, bool unsigned)
        {
            long value = (!unsigned && content.Length > 0 && (content[0] & 0x80) != 0) ? -1 : 0;
            foreach (var b in content)
            {
                value = (value << 8) | b;
            }

            return value;
        }

        public static IEnumerable<byte> Base128(uint value)
        {
            var stack = new Stack<byte>();
            stack.Push((byte)(value & 0x7F));
            value >>= 7;
            while (value > 0)
            {
                stack.Push((byte)(0x80 | (value & 0x7F)));
                value >>= 7;
            }

            return stack;
        }

        /// <summary>Reads one tag-length-value at the reader's position.</summary>
        public static byte ReadTlv(BinaryReader reader, out byte[] content)
        {
            byte tag = reader.ReadByte();
            int length = reader.ReadByte();
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | reader.ReadByte();
                }
            }

            content = reader.ReadBytes(length);
            if (content.Length != length)
            {
                throw new EndOfStreamException("Truncated SNMP message");
            }

            return tag;
        }

        public static List<KeyValuePair<byte, byte[]>> ReadAll(byte[] content)
        {
            var items = new List<KeyValuePair<byte, byte[]>>();
            using (var reader = new BinaryReader(new MemoryStream(content)))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    byte tag = ReadTlv(reader, out byte[] item);
                    items.Add(new KeyValuePair<byte, byte[]>(tag, item));
                }
            }

            return items;
        }

        public static ISnmpData DecodeData(byte tag, byte[] content)
        {
            switch ((SnmpType)tag)
            {
                case SnmpType.Integer32:
                    return new Integer32((int)ToInteger(content, false));
                case SnmpType.OctetString:
                    return new OctetString(content);
                case SnmpType.ObjectIdentifier:
                    return ObjectIdentifier.Decode(content);
                case SnmpType.IPAddress:
                    return new IP(new IPAddress(content));
                case SnmpType.TimeTicks:
                    return new TimeTicks((uint)ToInteger(content, true));
                case SnmpType.Null:
                    return new Null();
            }

            throw new InvalidDataException(string.Format("Unsupported SNMP type 0x{0:X2}", tag));
        }

        public static byte[] EncodeVariables(IEnumerable<Variable> variables) => Tlv(SnmpType.Sequence, Concat(variables.Select(v => v.ToBytes()).ToArray()));

        public static List<Variable> DecodeVariables(byte[] content)
        {
            var variables = new List<Variable>();
            foreach (var item in ReadAll(content))
            {
                var parts = ReadAll(item.Value);
                variables.Add(new Variable(ObjectIdentifier.Decode(parts[0].Value), DecodeData(parts[1].Key, parts[1].Value)));
            }

            return variables;
        }
    }
}
