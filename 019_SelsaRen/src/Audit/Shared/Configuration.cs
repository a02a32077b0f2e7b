using System;
using System.Collections.Generic;
using System.IO;

using SelsaRen.Ssc.Communication;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared.Alerts;
using System.ServiceModel;
using SelsaRen.Audit.Shared.Helpers;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Represents configuration
    /// </summary>
    [Serializable]
    public class Configuration : ConfigurationBase
    {
        #region Constructor / Destructor

        public Configuration() : this(null)
        { }

        public Configuration(InstanceId instanceId)
        {
            AlertingConfiguration = new AlertingConfiguration(instanceId);
            this.AuditingConfiguration = new AuditingConfiguration();
        }
        #endregion

        #region Properties

        /// <summary>
        /// What type of telemetry do we have currently captured
        /// </summary>
        public AuditType CurrentAuditType { get; set; }

        /// <summary>
        /// Conditions for filtering what will be captured
        /// </summary>
        public AuditingConfiguration AuditingConfiguration { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates default configuration
        /// </summary>
        public static Configuration CreateDefaultConfiguration(InstanceId instanceId)
        {
            return new Configuration(instanceId)
            {
                AuditingConfiguration = Shared.AuditingConfiguration.CreateDefaultConfiguration(),
                CurrentAuditType = AuditType.Simple
            };
        }

        /// <summary>
        /// Creates tampered configuration
        /// </summary>
        public static Configuration CreateTamperedConfiguration(InstanceId instanceId)
        {
            var result = new Configuration(instanceId);
            result.AuditingConfiguration = Shared.AuditingConfiguration.CreateTamperedConfiguration();

            var list = result.AuditingConfiguration.FilterConditions;

            var condition = new Condition();
            condition.PropertyName = Meta.GetName<AuditEvent>(p => p.ApplicationName);
            condition.MatchingOperation = MatchingOperation.NotEquals;
            condition.Values = new List<object>() { "!" };

            list.Add(condition);

            result.CurrentAuditType = AuditType.Advanced;

            return result;
        }

        /// <summary>
        /// Load deserialized class
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Configuration CryptoDeserializeConfiguration(byte[] data)
        {
            return Serialization.FromXmlString<Configuration>(CryptoHelper.Decrypt(data));
        }

        /// <summary>
        /// Serializes this class instance into array of bytes
        /// </summary>
        /// <returns></returns>
        public static byte[] CryptoSerializeConfiguration(Configuration config)
        {
            return CryptoHelper.Crypt(Serialization.ToXmlString(config));
        }

        /// <summary>
        /// Deletes config file
        /// </summary>
        /// <returns></returns>
        public static bool DeleteConfiguration(InstanceId instance)
        {
            string path = AuditFileSystem.ComplyConfiguration(instance);
            if (File.Exists(path))
            {
                //Remove Hidden attribute
                File.SetAttributes(path, FileAttributes.Normal);
                return FileSystemTester.TryDeleteOrRenameFile(path);
            }
            else return true;
        }

        /// <summary>
        /// Load config file if exists, else return null
        /// </summary>
        /// <param name="data">data</param>
        public static Configuration LoadConfiguration(InstanceData data)
        {
            try
            {
                string configPath = AuditFileSystem.ComplyConfiguration(data.Instance);
                if (!File.Exists(configPath))
                {
                    return null;
                }

                return CryptoDeserializeConfiguration(File.ReadAllBytes(configPath));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Saves configuration
        /// </summary>
        /// <param name="instance">The instance of the SQL server</param>
        /// <param name="config">The configuration data</param>
        public static void SaveConfiguration(InstanceId instance, Configuration config)
        {
            lock (s_lockConfigurationCache)
            {
                //Be sure that old config is deleted
                DeleteConfiguration(instance);

                string configPath = AuditFileSystem.ComplyConfiguration(instance);
                File.WriteAllBytes(configPath, CryptoSerializeConfiguration(config));

                //Set Hidden attribute
                File.SetAttributes(configPath, FileAttributes.Hidden);
            }
        }

        /// <summary>
        /// Create a full clone of this configuration
        /// </summary>
        /// <returns>The clone</returns>
        public Configuration Clone()
        {
            return CryptoDeserializeConfiguration(CryptoSerializeConfiguration(this));
        }
        
        #endregion

        #region Private variables

        /// <summary>
        /// Lock object for synchronization
        /// </summary>
        static object s_lockConfigurationCache = new object();

        #endregion
    }
}
