/*
 * Keeps a list of registered server instances and stores it as XML encrypted with StringCipher.
 * Save serializes the whole object with XmlSerializer, encrypts the text with a fixed passphrase
 * and writes the bytes to ServersFile. Load reverses those steps and returns a new object rather
 * than filling in the current one. ServersFile must be set before either call. Neither call
 * throws: failures are logged, and Load falls back to an empty list.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Manage.Shared.Classes
{
    public class ServerList
    {
        /// <summary>
        /// Both Encrypt in Save and Decrypt in Load use this same key text, so a file only loads
        /// with the value it was saved with.
        /// </summary>
        private const string PASSPHRASE = "PASSPHRASE_PLACEHOLDER";

        /// <summary>
        /// Construct a ServerList object
        /// </summary>
        public ServerList()
        {
            // Starts as an empty list, so a freshly built ServerList never has a null
            // RegisteredInstances.
            RegisteredInstances = new System.Collections.Generic.List<ServerInstance>();
        }

        /// <summary>
        /// Gets or sets RegisteredInstances
        /// </summary>
        public System.Collections.Generic.List<ServerInstance> RegisteredInstances { get; set; }

        /// <summary>
        /// Gets or sets ServersFile
        /// </summary>
        public string ServersFile { get; set; }

        /// <summary>
        /// Load list of instances from file
        /// </summary>
        /// <returns></returns>
        public ServerList Load()
        {
            try
            {
                // A missing file is not an error. It yields an empty list, which, like the
                // fallback in the catch, has no ServersFile set.
                if (!File.Exists(ServersFile))
                {
                    return new ServerList();
                }

                //read from file
                byte[] encryptedConfigurations = File.ReadAllBytes(ServersFile);
                // Decrypt turns the file's bytes back into the XML text that Save wrote. Any
                // exception from reading, decrypting or parsing ends in the catch below.
                string decryptedConfigurations =
                    StringCipher.Decrypt(encryptedConfigurations, PASSPHRASE);

                using (var textReader = new StringReader(decryptedConfigurations))
                {
                    var readerSerializer = new XmlSerializer(typeof(ServerList));
                    // The result is a separate object built from the XML and the current instance
                    // is left unchanged, so callers must use the return value.
                    return (ServerList)readerSerializer.Deserialize(textReader);
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged as a warning and becomes an empty list, so callers
                // get the same result for a bad file as for an empty one.
                Logger.Warning(Resources.CannotLoadServerListExceptionMessage, ex);
                return new ServerList();
            }
        }

        /// <summary>
        /// Save list of instances to file
        /// </summary>
        public void Save()
        {
            try
            {
                // Create folder if not exists
                string directoryPath = Path.GetDirectoryName(ServersFile);

                // The folder part of ServersFile is created first so that WriteAllBytes can
                // succeed on the first save.
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                //write to file
                var stringBuilder = new StringBuilder();
                using (var textWriter = new StringWriter(stringBuilder))
                {
                    var writerSerializer = new XmlSerializer(typeof(ServerList));
                    // Serializes this whole object, including its public ServersFile property,
                    // along with the instances.
                    writerSerializer.Serialize(textWriter, this);

                    // Encryption runs only after the writer holds the full XML text. WriteAllBytes
                    // then replaces any earlier file.
                    byte[] encryptedData = StringCipher.Encrypt(
                        stringBuilder.ToString(),
                        PASSPHRASE);

                    File.WriteAllBytes(ServersFile, encryptedData);
                }
            }
            catch (Exception ex)
            {
                // Save errors are logged and swallowed, so the caller gets no sign that nothing
                // was written.
                Logger.Error(Resources.CannotSaveServerListExceptionMessage, ex);
            }
        }
    }
}
