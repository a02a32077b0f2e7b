/*
 * Per-instance settings that hold alerting options, UI data with several auditing configurations
 * and state flags, plus static helpers that build default setups and move a configuration to and
 * from a file. Saving turns the object into XML with Serialization.ToXmlString, passes the text
 * through CryptoHelper.Crypt and writes the bytes as a hidden file at the path from
 * ComplyFileSystem. Loading reverses those steps. Data.CurrentAuditType decides, through
 * ActiveAuditingConfiguration, which auditing filter is in use.
 */
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public class Configuration
    {
        private string m_auditingFilter;
        
        public Configuration()
            : this(null)
        {
        }

        /// <summary>
        /// Only AlertingConfiguration and Data are created here, and the other properties start at
        /// their defaults. The parameterless constructor passes a null instance id.
        /// </summary>
        public Configuration(InstanceId instanceId)
        {
            AlertingConfiguration = new AlertingConfiguration(instanceId);
            Data = new UiData();
        }

        public AlertingConfiguration AlertingConfiguration { get; set; }

        public BeforeAfterConfiguration BeforeAfterConfiguration { get; set; }

        public AuditingConfiguration ActiveAuditingConfiguration
        {
            get
            {
                // Simple and Advanced select their matching configuration; any other audit type
                // falls back to the root configuration.
                if (Data.CurrentAuditType == AuditType.Simple)
                {
                    return Data.SimpleAuditingConfiguration;
                }
                if (Data.CurrentAuditType == AuditType.Advanced)
                {
                    return Data.AdvancedAuditingConfiguration;
                }
                return Data.RootAuditingConfiguration;
            }
        }
        
        public UiData Data { get; set; }
       
        public bool IsStopped { get; set; }

        public bool IsActivated { get; set; }
       
        public AuditingConfiguration AuditingConfiguration { get; set; }

        public static Configuration CreateDefaultConfiguration(InstanceId instanceId)
        {
            var config = new Configuration(instanceId);
            // Default setups fill in the advanced configuration and make it the active one.
            config.Data.AdvancedAuditingConfiguration = AuditingConfiguration.CreateDefaultConfiguration();
            config.Data.CurrentAuditType = AuditType.Advanced;
            return config;
        }

        public static Configuration CreateTamperedConfiguration(InstanceId instanceId)
        {
            var config = new Configuration(instanceId);
            config.Data.AdvancedAuditingConfiguration = AuditingConfiguration.CreateTamperedConfiguration();
            // Adds a condition that excludes events whose application name equals the given value.
            config.Data.AdvancedAuditingConfiguration.FilterConditions.Add(new Condition()
                                                                               {
                                                                                   PropertyName =
                                                                                       _<AuditEvent>.GetName(p => p.ApplicationName),
                                                                                   MatchingOperation =
                                                                                       MatchingOperation.NotEquals,
                                                                                   Values = new List<object>() { "!" }
                                                                               });
            config.Data.CurrentAuditType = AuditType.Advanced;
            return config;
        }

        public static byte[] CryptoSerializeConfiguration(Configuration config)
        {
            return CryptoHelper.Crypt(Serialization.ToXmlString(config));
        }

        public static Configuration CryptoDeserializeConfiguration(byte[] data)
        {
            return Serialization.FromXmlString<Configuration>(CryptoHelper.Decrypt(data));
        }

        public static bool DeleteConfiguration(InstanceId instance)
        {
            // First, get the path where we want to put the file
            string path = ComplyFileSystem.ComplyConfiguration(instance);
            if (File.Exists(path))
            {
                // Resetting attributes to Normal clears the hidden flag set on save before the
                // delete or rename is tried.
                File.SetAttributes(path, FileAttributes.Normal);
                // And try to delete the file.                
                return FileSystemTester.TryDeleteOrRenameFile(path);                
            }            
            // A missing file counts as already deleted.
            return true;
        }

        public static Configuration LoadConfiguration(InstanceData data)
        {
            try
            {
                string path = ComplyFileSystem.ComplyConfiguration(data.Instance);

                // A missing file, or any exception while reading or decoding, gives null;
                // exceptions are logged, not thrown.
                if (!File.Exists(path))
                {
                    return null;
                }

                return CryptoDeserializeConfiguration(File.ReadAllBytes(path));
            }
            catch (Exception e)
            {
                LogHelper.Log(e);
                return null;
            }
            
            
        }

        #region Static synchronization member        

        /// <summary>
        /// Static, so saves for every instance in the process run one at a time.
        /// </summary>
        private static object lockConfigurationCache = new object();

        #endregion

        public static void SaveConfiguration(InstanceId instance, Configuration config)
        {
            string path;

            lock (lockConfigurationCache)
            {
                // The old file is removed first because it was saved hidden, and
                // File.WriteAllBytes fails when creating over a hidden file.
                DeleteConfiguration(instance);

                // First, get the path where we want to put the file
                path = ComplyFileSystem.ComplyConfiguration(instance);
                // Then, write the bytes.
                File.WriteAllBytes(path, CryptoSerializeConfiguration(config));
                // And hide the file.
                File.SetAttributes(path, FileAttributes.Hidden);
            }
        }

        public Configuration Clone()
        {
            // Runs the same serialize-and-decode round trip as saving and loading, without
            // touching the disk.
            return CryptoDeserializeConfiguration(CryptoSerializeConfiguration(this));
        }        

        public string GetAuditingFilterString()
        {
            // Returns null when no configuration is active or the active one has no conditions.
            if (ActiveAuditingConfiguration == null || !ActiveAuditingConfiguration.FilterConditions.Any())
            {
                return null;
            }

            // The filter text is rebuilt on each call, so changes to the filter conditions or
            // the audit type are reflected.
            StringBuilder sb = new StringBuilder();
            foreach (var cond in ActiveAuditingConfiguration.FilterConditions)
            {
                sb.Append(cond);
                sb.Append(Environment.NewLine);
            }

            // Each condition's text goes on its own line, and Trim removes the final line break.
            // Conditions rendering as "A" and "B" give "A", a newline, then "B".
            return sb.ToString().Trim();
        }
    }
}
