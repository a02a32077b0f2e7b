#region Directives
using System.Xml.Serialization;
using System;
using SelsaRen.Comply.Shared.Alerts;
using System.IO;
using System.Runtime.Serialization;
using SelsaRen.Common.Logging;
#endregion

namespace SelsaRen.Comply.Shared.Alerts
{
    ///<summary>
    /// Class for serializing objects into strings and deserializing them into objects
    /// Used for serialization of objects in service contracts
    ///</summary>
    public static class AlertingWrapperForWCF
    {
        #region Deserialization

        /// <summary>
        /// Deserializes object from string
        /// </summary>
        /// <typeparam name="TData">Type of serialized object</typeparam>
        /// <param name="stringToDeserialize">Serialized object in string</param>
        /// <returns>Deserialized object</returns>
        public static TData DeserializeFromString<TData>(string stringToDeserialize)
        {
            // Null input gives the default of TData. A string that is not valid Base64 throws from
            // FromBase64String before the try block, so it is not logged.
            if (stringToDeserialize == null)
            {
                return default(TData);
            }

            byte[] data = Convert.FromBase64String(stringToDeserialize);              

            var stream = new MemoryStream(data);
            TData deserialized = default(TData);

            try
            {
                // Known subtypes come only from KnownType attributes on TData, such as those on
                // AlertsMonitor.
                DataContractSerializer serializer = new DataContractSerializer(typeof(TData));
                stream.Seek(0, SeekOrigin.Begin);
                deserialized = (TData)serializer.ReadObject(stream);
            }
            catch (Exception e)
            {
                Logger.Error("Deserialization was not successful.");
                Logger.Exception(e);
            }
            finally
            {
                stream.Close();
            }

            return deserialized;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serializes object to string
        /// </summary>
        /// <typeparam name="TData">Type of object which needs to be serialized</typeparam>
        /// <param name="objectToSerialize">Object which needs to be serialized</param>
        /// <returns>String with serialized object</returns>
        public static string SerializeToString<TData>(TData objectToSerialize)
        {
            var stream = new MemoryStream();
            string serializedString = null;
            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(TData));
                serializer.WriteObject(stream, objectToSerialize);
                stream.Flush();
                stream.Position = 0;
                serializedString = Convert.ToBase64String(stream.ToArray());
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

            return serializedString;
        }
        #endregion
    }
}
