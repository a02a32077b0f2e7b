/*
 * Static helpers for the engine: validating a list of data sources against a database, and
 * reflection-based serialization that copies every serializable field of an object to or from a
 * SerializationInfo by field name. The two serialization methods are meant as a pair inside
 * ISerializable implementations.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Collections.Generic;

using std;

namespace SelsaRen.Engine
{
	public sealed partial class EngineUtility : IDisposable
	{
        /// <summary>
        /// Shared placeholder texts for values that are not available or are null.
        /// </summary>
        internal static string NA_STRING = "N/A";
        internal static string NULL_STRING = "NULL";

        /// <summary>
        /// Checks the sources one at a time in order, passing each one's type and file name.
        /// </summary>
        public static void CheckSources(Database database, IEnumerable<SourceProperties> sources)
        {
            foreach (SourceProperties current in sources)
            {
                EngineUtility.CheckSource(database, current.Type, current.FileName);
            }
        }

        private void Cleanup()
        {
        }

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private EngineUtility()
        {
        }

        public static void SerializeAllMembers(object @object, SerializationInfo info, StreamingContext context)
        {
            // GetSerializableMembers returns only fields that are not marked NonSerialized, so the
            // cast to FieldInfo holds for every entry.
            MemberInfo[] serializableMembers = FormatterServices.GetSerializableMembers(@object.GetType(), context);
            int i = 0;
            while (i < serializableMembers.Length)
            {
                MemberInfo memberInfo = serializableMembers[i];
                // Each value is stored under the member's name, so deserialization must see the
                // same field names.
                info.AddValue(memberInfo.Name, ((FieldInfo)memberInfo).GetValue(@object));
                i++;
            }
        }

        public static void DeserializeAllMembers(object @object, SerializationInfo info, StreamingContext context)
        {
            MemberInfo[] serializableMembers = FormatterServices.GetSerializableMembers(@object.GetType(), context);
            int i = 0;
            while (i < serializableMembers.Length)
            {
                MemberInfo memberInfo = serializableMembers[i];
                // The stored value is requested as the field's declared type. A missing name makes
                // GetValue throw a SerializationException.
                object value = info.GetValue(memberInfo.Name, ((FieldInfo)memberInfo).FieldType);
                ((FieldInfo)memberInfo).SetValue(@object, value);
                i++;
            }
        }
    }
}
