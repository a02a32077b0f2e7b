/*
 * Writes tagged binary values in the layout SerializationReader reads. Output is built up in a
 * MemoryStream. SaveData then copies everything written so far to a target stream, so all writes
 * must come before it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization
{
    internal class SerializationWriter : BinaryWriter
    {
        /// <summary>
        /// The MemoryStream starts with a capacity of 1024 bytes and grows as needed.
        /// </summary>
        internal SerializationWriter()
            : base(new MemoryStream(1024))
        {
        }

        internal void SaveData(Stream stream)
        {
            // ToArray copies the whole buffer, whatever the current position.
            byte[] data = (BaseStream as MemoryStream).ToArray();
            stream.Write(data, 0, data.Length);
        }

        internal void Write<TKey, TValue>(IDictionary<TKey, TValue> dictionary)
        {
            if (dictionary == null)
            {
                Write((byte)DataType.Null);
                return;
            }
            // A dictionary is written as an Int32 count, then each key and value through
            // WriteData.
            Write(dictionary.Count);
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                WriteData(pair.Key);
                WriteData(pair.Value);
            }
        }

        /// <summary>
        /// Checks run in order: null, an exact int[] type, ICustomSerializable, then
        /// BinaryFormatter as the fallback. The tag written first tells the reader which branch to
        /// take.
        /// </summary>
        internal void WriteData(object value)
        {
            if (value == null)
            {
                Write((byte)DataType.Null);
                return;
            }

            // Only an exact int[] match takes this branch. Other types go on to the later checks.
            if (value.GetType() == typeof(int[]))
            {
                int[] rows = value as int[];
                Write((byte)DataType.IntArray);
                Write(rows.Length);
                foreach (int row in rows)
                {
                    Write(row);
                }
                return;
            }
            ICustomSerializable customSerializable = value as ICustomSerializable;
            if (customSerializable != null)
            {
                // The object's own ObjectType is the tag, and SaveData writes the rest of its
                // data.
                Write((byte)customSerializable.ObjectType);
                customSerializable.SaveData(this);
                return;
            }
            Write((byte)DataType.Object);
            BinaryFormatter serializer = new BinaryFormatter();
            serializer.Serialize(BaseStream, value);
        }
    }
}
