/*
 * Keeps a process-wide list of Azure interactive client settings, one entry per server name,
 * mirrored to an XML file in the application data folder. Load replaces the in-memory entries with
 * the file's contents when the file exists. AddOrUpdate changes one entry and rewrites the whole
 * file. Lookups match ServerName exactly. The instance starts empty, so Load has to run before
 * lookups can find saved entries.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.MsSQL.Db
{
    [Serializable]
    public class AzureInteractiveOptions : List<AzureInteractiveClient>
    {
        /// <summary>
        /// Lazy creation gives a single shared instance, and creating it does not read the file.
        /// </summary>
        private static readonly Lazy<AzureInteractiveOptions> s_instance = new Lazy<AzureInteractiveOptions>(() => new AzureInteractiveOptions());

        public static AzureInteractiveOptions Instance => s_instance.Value;

        private string m_azureInteractiveOptionsFileName;

        /// <summary>
        /// The path is built on first use and reused afterwards.
        /// </summary>
        private string AzureInteractiveOptionsFileName => m_azureInteractiveOptionsFileName ??= Path.Combine(ProductInfo.Instance.ApplicationAppDataFolder, "AzureInteractiveOptions.xml");

        /// <summary>
        /// A client whose ServerName is already present replaces the existing entry, and the
        /// whole list is rewritten to the file.
        /// </summary>
        public void AddOrUpdate(AzureInteractiveClient azureInteractiveClient)
        {
            int index = FindIndex(p => p.ServerName == azureInteractiveClient.ServerName);
            if (index < 0)
            {
                Add(azureInteractiveClient);
            }
            else
            {
                this[index] = azureInteractiveClient;
            }

            // The writer is opened outside the try, so a failure to create the file reaches the
            // caller, while serialization errors are only logged.
            using (var writer = new StreamWriter(AzureInteractiveOptionsFileName))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(List<AzureInteractiveClient>));
                    serializer.Serialize(writer, this);
                }
                catch (Exception exception)
                {
                    Logger.Exception(exception);
                }
            }
        }

        public AzureInteractiveClient FindAzureOptionsByServerName(string serverName)
        {
            return Find(p => p.ServerName == serverName);
        }

        public void Load()
        {
            if (!File.Exists(AzureInteractiveOptionsFileName))
                return;

            using (var reader = new StreamReader(AzureInteractiveOptionsFileName))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(List<AzureInteractiveClient>));
                    
                    var deserializedOptions = (List<AzureInteractiveClient>)serializer.Deserialize(reader);
                    // Entries are cleared only after the file has deserialized, so a malformed
                    // file leaves the current list untouched.
                    Clear();
                    AddRange(deserializedOptions);
                }
                catch (Exception exception)
                {
                    Logger.Exception(exception);
                }
            }
        }
    }
}
