/*
 * Turns data-contract objects into Base64 strings and back for passing over WCF. SerializeToString
 * writes the object as DataContractSerializer XML and Base64-encodes the bytes.
 * DeserializeFromString decodes the Base64, rewrites the Comply namespace text to the Audit one,
 * and then reads the object. Both methods log any exception and return null or default(TData)
 * instead of throwing.
 */
using System;
using System.IO;
using SelsaRen.Common.Logging;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    public static class AlertingWrapperForWCF
    {
        private const string AUDIT_NAMESPACE = "SelsaRen.Audit";
        private const string COMPLY_NAMESPACE = "SelsaRen.Comply";

        /// <summary>
        /// Rewrites every "SelsaRen.Comply" occurrence in the serialized text to "SelsaRen.Audit"
        /// so payloads written under the other namespace still match these data contracts. The
        /// replace is plain text, so it also changes matching text inside data values.
        /// </summary>
        private static MemoryStream UpdateComplyNamespace(byte[] input)
        {
            var readingStream = new StreamReader(new MemoryStream(input));

            var aStream = new MemoryStream();
            var writeToStream = new StreamWriter(aStream);

            var content = readingStream.ReadToEnd().Replace(COMPLY_NAMESPACE, AUDIT_NAMESPACE);
            writeToStream.Write(content);
            writeToStream.Flush();
            // The stream is rewound because writing leaves the position at the end, where
            // ReadObject would find no data.
            aStream.Seek(0, SeekOrigin.Begin);

            return aStream;
        }

        public static TData DeserializeFromString<TData>(string stringToDeserialize)
        {
            MemoryStream stream = null;
            try
            {
                // A null input returns default(TData) without logging anything, unlike the failure
                // path below.
                if (stringToDeserialize == null)
                    return default(TData);

                var serializer = new DataContractSerializer(typeof(TData));

                // Invalid Base64 throws FormatException here and, like a malformed payload in
                // ReadObject, ends in the catch block.
                stream = UpdateComplyNamespace(Convert.FromBase64String(stringToDeserialize));

                return (TData)serializer.ReadObject(stream);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return default(TData);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        public static string SerializeToString<TData>(TData objectToSerialize)
        {
            var stream = new MemoryStream();
            string strMessageBody = null;
            try
            {
                var serializer = new DataContractSerializer(typeof(TData));

                serializer.WriteObject(stream, objectToSerialize);
                stream.Flush();
                stream.Position = 0;
                // ToArray copies the whole written content regardless of the stream's Position.
                strMessageBody = Convert.ToBase64String(stream.ToArray());
            }
            catch (Exception e)
            {
                Logger.Error("Serialization was not successful.");
                Logger.Exception(e);
            }
            finally
            {
                stream.Close();
            }
            // The value is still null when serialization threw, because the assignment above never
            // ran.
            return strMessageBody;
        }
    }
}
