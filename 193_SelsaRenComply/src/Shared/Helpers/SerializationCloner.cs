/*
 * Deep-copies an object by serializing it with BinaryFormatter into a memory stream and
 * deserializing the copy.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SelsaRen.Comply.Shared.Helpers
{
    public static class SerializationCloner
    {
        /// <summary>
        /// Deep clones an object
        /// </summary>
        public static T Clone<T>(T source)
        {
            // The check is on the declared type T, so it throws even when source is null.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();

            using (stream)
            {
                // Every object reachable from source must be serializable, or this throws.
                formatter.Serialize(stream, source);
                // Rewinds so Deserialize reads from the start of what was written.
                stream.Seek(0, SeekOrigin.Begin);

                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
