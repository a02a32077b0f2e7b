using System;
using System.Security;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Reflection;

using Microsoft.SqlServer.Server;

namespace SelsaRen.Backup
{
    public sealed class Utility : IDisposable
    {
        /// <summary>
        /// Helper method for serializing objects.
        /// </summary>
        /// <param name="object">The <see cref="object"/> to serialize.</param>
        /// <param name="info">The <see cref="SerializationInfo"/> from the serialization constructor for the <paramref name="object"/> parameter.</param>
        /// <param name="context">The <see cref="StreamingContext"/> from the serialization constructor for the <paramref name="object"/> parameter.</param>
        public static void SerializeAllMembers(object @object, SerializationInfo info, StreamingContext context)
        {
            // This yields only fields, so the FieldInfo casts hold; a type not marked Serializable
            // makes it throw.
            MemberInfo[] members = FormatterServices.GetSerializableMembers(@object.GetType(), context);

            for (int i = 0; i < members.Length; i++)
            {
                MemberInfo member = members[i];
                info.AddValue(member.Name, ((FieldInfo)member).GetValue(@object));
            }
        }

        /// <summary>
        /// Helper method for deserializing objects.
        /// </summary>
        /// <param name="object">The <see cref="object"/> to deserialize.</param>
        /// <param name="info">The <see cref="SerializationInfo"/> from the deserialization constructor for the <paramref name="object"/> parameter.</param>
        /// <param name="context">The <see cref="StreamingContext"/> from the deserialization constructor for the <paramref name="object"/> parameter.</param>
        public static void DeserializeAllMembers(object @object, SerializationInfo info, StreamingContext context)
        {
            MemberInfo[] members = FormatterServices.GetSerializableMembers(@object.GetType(), context);

            for (int i = 0; i < members.Length; i++)
            {
                MemberInfo member = members[i];
                // Keys are the field names from the same lookup SerializeAllMembers uses, so both
                // sides need the same type and fields; a name absent from the data makes GetValue
                // throw.
                object value = info.GetValue(member.Name, ((FieldInfo)member).FieldType);
                ((FieldInfo)member).SetValue(@object, value);
            }
        }

        /// <summary>
        /// Only static members are used, and the private constructor keeps callers from creating
        /// instances.
        /// </summary>
        private Utility()
        {
        }

        protected void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal static string NA_STRING = "N/A";
        internal static string NULL_STRING = "NULL";
    }
}
