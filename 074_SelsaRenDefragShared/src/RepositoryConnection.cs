/*
 * Stores the repository connection string and agent endpoint address as XML, encrypted with
 * StringCipher, in a file under the common application data folder. Load and Save use the same
 * fixed passphrase. Both catch every exception and only log it, so Load always returns an instance
 * and a failed Save goes unnoticed by callers.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Shared
{
    public class RepositoryConnection : ICentralRepositorySettings
    {
        private const string PASSPHRASE = "PASSPHRASE_PLACEHOLDER";
        private static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDefrag", @"crdconnection.dat");

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances in Load.
        /// </summary>
        public RepositoryConnection()
        {
        }

        public string ConnectionString { get; set; }

        public string AgentEndpointAddress { get; set; }

        public static RepositoryConnection Load()
        {
            try
            {
                // A missing file yields empty settings without logging anything.
                if (!File.Exists(FilePath))
                {
                    return new RepositoryConnection();
                }

                using (StringReader stringReader = new StringReader(StringCipher.Decrypt(File.ReadAllBytes(FilePath), PASSPHRASE)))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(RepositoryConnection));
                    return (RepositoryConnection)xs.Deserialize(stringReader);
                }
            }
            catch (Exception e)
            {
                // Content that cannot be decrypted or deserialized also falls back to empty
                // settings, so the stored values are dropped rather than raised.
                Logger.Warning("Cannot load legacy settings.\r\n{0}", e);
                return new RepositoryConnection();
            }
        }

        public void Save()
        {
            try
            {
                var dir = Path.GetDirectoryName(FilePath);

                // CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                StringBuilder XmlizedString = new StringBuilder();
                using (StringWriter stringWriter = new StringWriter(XmlizedString))
                {
                    var serializer = new XmlSerializer(typeof(RepositoryConnection));
                    serializer.Serialize(stringWriter, this);

                    byte[] encrypted = StringCipher.Encrypt(XmlizedString.ToString(), PASSPHRASE);
                    // WriteAllBytes replaces any earlier file in full.
                    File.WriteAllBytes(FilePath, encrypted);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Cannot save repository connecion", ex);
            }
        }
    }
}
