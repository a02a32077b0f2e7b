/*
 * Carries a request for SQL object names for one instance and database, keeping the object list
 * only as GZip-compressed DataContract XML in a private byte array. Assigning Objects compresses
 * at once; each read decompresses a new list, so edits to a returned list are lost unless it is
 * assigned back. Objects must be set before it is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommGetObjectsMessage : CommMessageBase
    {
        public CommGetObjectsMessage()
        {
        }

        /// <summary>
        /// A list of <see cref="SqlObjectName"/> to retrieve from the <see cref="AuditInstanceStatus"/>
        /// </summary>
        public List<SqlObjectName> Objects
        {
            get { return Decompress(); }
            set { Compress(value); }
        }

        
        /// <summary>
        /// Holds the compressed bytes; it is the only backing store for Objects.
        /// </summary>
        private byte[] m_data;

        private void Compress(List<SqlObjectName> objects)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream outputZip = new GZipStream(output, CompressionMode.Compress))
                {
                    using (MemoryStream objectsResponseDataStream = new MemoryStream())
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(List<SqlObjectName>));
                        serializer.WriteObject(objectsResponseDataStream, objects);

                        byte[] unzippedObjectsResponseData = objectsResponseDataStream.ToArray();
                        outputZip.Write(unzippedObjectsResponseData, 0, unzippedObjectsResponseData.Length);
                    }
                }
                // Read only after the GZipStream is disposed, since disposing writes the final
                // compressed block and footer; reading inside its using would yield truncated
                // data.
                m_data = output.ToArray();
            }
        }

        private List<SqlObjectName> Decompress()
        {
            using (var input = new MemoryStream(m_data))
            {
                using (var inputZip = new GZipStream(input, CompressionMode.Decompress))
                {
                    DataContractSerializer deserializer = new DataContractSerializer(typeof(List<SqlObjectName>));
                    // Returns null rather than throwing if the payload is not a
                    // List<SqlObjectName>.
                    return deserializer.ReadObject(inputZip) as List<SqlObjectName>;
                }
            }
        }

        /// <summary>
        /// The <see cref="InstanceId"/> of the object for which the 
        /// objects list is requested
        /// </summary>
        public InstanceId Id { get; set; }

        /// <summary>
        /// Database name that we will read objects from.
        /// </summary>
        public string DatabaseName { get; set; }
    }
}
