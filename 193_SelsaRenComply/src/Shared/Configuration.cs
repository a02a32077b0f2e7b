/*
 * Holds the alerting, auditing, before/after and UI-data settings for an instance and moves them
 * to and from disk. Saving serialises the object to XML, encrypts it through CryptoHelper, deletes
 * any previous file and writes a hidden one at the path ComplyFileSystem gives for the instance.
 * Loading reads that file, decrypts and deserialises it, and returns null when the file is missing
 * or any step throws.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Comply.Shared.Helpers;
using System.IO;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public partial class Configuration
    {
        /// <summary>
        /// Used by the XML serializer; BeforeAfterConfiguration is not set by either constructor
        /// and stays null until assigned.
        /// </summary>
        public Configuration() : this((InstanceId)null)
        {            
        }

        public Configuration(InstanceId instanceId)
        {
            AlertingConfiguration = new AlertingConfiguration(instanceId);
            AuditingConfiguration = new AuditingConfiguration();
            Data = new UiData();
        }

        public AlertingConfiguration AlertingConfiguration { get; set; }

        public AuditingConfiguration AuditingConfiguration { get; set; }

        public BeforeAfterConfiguration BeforeAfterConfiguration { get; set; }

        public UiData Data { get; set; }

        /// <summary>
        /// The auditing configuration in force; this generation keeps a single one.
        /// </summary>
        [XmlIgnore]
        public AuditingConfiguration ActiveAuditingConfiguration
        {
            get { return AuditingConfiguration; }
        }

        public bool IsStopped { get; set; }

        public bool IsActivated { get; set; }

        /// <summary>
        /// Currently the same result as the constructor.
        /// </summary>
        public static Configuration CreateDefaultConfiguration(InstanceId instanceId)
        {
            //create a default configuration, maybe this is coming from a new installation or from corrupted configuration
            return new Configuration(instanceId);
        }

        public static Configuration CreateTamperedConfiguration(InstanceId instanceId)
        {
            //create a tampered configuration, this intermediary configuration file will be used to save the tampered file
            return new Configuration(instanceId);
        }

        /// <summary>
        /// Serialise to an XML string, then encrypt; CryptoDeserializeConfiguration reverses the
        /// two steps in opposite order.
        /// </summary>
        public static byte[] CryptoSerializeConfiguration(Configuration config)
        {
            return CryptoHelper.Crypt(Serialization.ToXmlString(config));
        }

        public static Configuration CryptoDeserializeConfiguration(byte[] data)
        {
            var decodedFile = CryptoHelper.Decrypt(data);
            return Serialization.FromXmlString<Configuration>(decodedFile);
        }

        public static bool DeleteConfiguration(InstanceId instance)
        {
            var filePath = ComplyFileSystem.ComplyConfiguration(instance);
            if (File.Exists(filePath))
            {
                // The hidden attribute set on save is cleared before the file is deleted or
                // renamed.
                File.SetAttributes(filePath, FileAttributes.Normal);
                return FileSystemTester.TryDeleteOrRenameFile(filePath);
            }
            // A missing file counts as deleted.
            return true;
        }

        public static Configuration LoadConfiguration(InstanceData data)
        {
            try
            {
                //load the file
                var filePath = ComplyFileSystem.ComplyConfiguration(data.Instance);
                // Callers get null both here and on any read, decrypt or XML failure, so they
                // cannot tell the two cases apart.
                if (!File.Exists(filePath))
                    return null;

                var bytes = File.ReadAllBytes(filePath);
                return CryptoDeserializeConfiguration(bytes);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, null);
                return null;
            }
        }

        /// <summary>
        /// Unlike loading, this lets exceptions propagate, and the result of the delete step is not
        /// checked. The file is marked hidden again after writing, so each save goes through the
        /// same delete step.
        /// </summary>
        public static void SaveConfiguration(InstanceId instance, Configuration config)
        {
            //delete previous
            DeleteConfiguration(instance);

            //Serialize
            var filePath = ComplyFileSystem.ComplyConfiguration(instance);

            //save the file
            File.WriteAllBytes(filePath, CryptoSerializeConfiguration(config));
            File.SetAttributes(filePath, FileAttributes.Hidden);
        }

        /// <summary>
        /// The active filter conditions, one a line; null when there are none.
        /// </summary>
        public string GetAuditingFilterString()
        {
            if (ActiveAuditingConfiguration == null || ActiveAuditingConfiguration.FilterConditions.Count == 0)
            {
                return null;
            }
            // Conditions are joined one per line and outer whitespace is trimmed; two conditions a
            // and b give "a", a newline, then "b".
            return string.Join(Environment.NewLine, ActiveAuditingConfiguration.FilterConditions).Trim();
        }
    }
}
