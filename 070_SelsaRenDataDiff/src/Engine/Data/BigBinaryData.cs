using System;
using System.IO;
using System.Text;
using SelsaRen.DataDiff.Engine.Data.DataStores;

namespace SelsaRen.DataDiff.Engine.Data
{
    /// <summary>
    /// Large binary column value held by a block provider; compared byte by byte and written out
    /// as a 0x... literal.
    /// </summary>
    [Serializable]
    public class BigBinaryData : BlobBase<byte>, IBinarySerializable, IBigValueFormatter
    {
        public BigBinaryData(BigDataProvider<byte> filler) : base(filler)
        {
        }

        public virtual int TypeId
        {
            get { return SerializationMap.BLOB; }
        }

        /// <summary>
        /// Format is an int byte count followed by the bytes, as DataSerializer reads it back.
        /// </summary>
        public virtual void Save(BinaryWriter writer)
        {
            writer.Write(this.ItemCount);
            foreach (byte[] buffer in provider)
            {
                writer.Write(buffer, 0, buffer.Length);
            }
        }

        public override object GetValue()
        {
            MemoryStream ms = GetMemoryStream();
            return ms.ToArray();
        }

        public MemoryStream GetMemoryStream()
        {
            MemoryStream ms = new MemoryStream(ItemCount);
            foreach (byte[] buffer in provider)
            {
                ms.Write(buffer, 0, buffer.Length);
            }
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Compares count bytes of the array with this value's bytes starting at offset; returns
        /// 0 when they match.
        /// </summary>
        public int Compare(byte[] bytes, int offset, int count)
        {
            if (offset + count > ItemCount)
            {
                return -1;
            }
            for (int i = 0; i < count; i++)
            {
                int result = provider[offset + i].CompareTo(bytes[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }

        /// <summary>
        /// Orders this value against a byte array: byte by byte, then the shorter first.
        /// </summary>
        public int Compare(byte[] array)
        {
            if (array == null)
            {
                return 1;
            }
            int length = Math.Min(ItemCount, array.Length);
            for (int i = 0; i < length; i++)
            {
                int result = provider[i].CompareTo(array[i]);
                if (result != 0)
                {
                    return result;
                }
            }
            return ItemCount.CompareTo(array.Length);
        }

        int IBigValueFormatter.Length
        {
            get { return ItemCount; }
        }

        string IBigValueFormatter.GetFormattedValue(int offset, int length)
        {
            StringBuilder sb = new StringBuilder(length * 2 + 2);
            sb.Append("0x");
            int end = Math.Min(ItemCount, offset + length);
            for (int i = offset; i < end; i++)
            {
                sb.Append(provider[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public string GetValueWithoutQuotes()
        {
            return ((IBigValueFormatter)this).GetFormattedValue(0, ItemCount);
        }
    }
}
