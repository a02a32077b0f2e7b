using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
    /// <summary>
    /// Rewrites the configurations stored in a repository of an earlier release in the current format.
    /// </summary>
    public class ConfigurationUpgrader
    {
        /// <summary>
        /// Each instance's configuration is read in the current format, else with the serializer context named
        /// <paramref name="contextName"/> (the earlier release's format, as the beta upgrade reads its own); one that
        /// neither reads is replaced by the default configuration. All are then saved in the current format.
        /// </summary>
        public static void Upgrade(string crdConnectionString, string contextName)
        {
            LogHelper.Log("Upgrading configurations in central repository ({0}).", contextName);
            var manager = new ComplyDbManager(crdConnectionString);
            foreach (ComplyInstanceEntity instance in manager.ComplyInstances)
            {
                Configuration configuration;
                try
                {
                    configuration = instance.GetConfiguration();
                }
                catch (Exception ex)
                {
                    LogHelper.Warn("Configuration of {0} isn't in the current format: {1}", instance.ServerName, ex.Message);
                    configuration = ReadWithContext(instance.Data, contextName) ?? Configuration.CreateDefaultConfiguration(instance.AsInstanceId());
                }
                instance.SetConfiguration(configuration);
            }
            manager.Save();
            LogHelper.Log("Configurations upgraded.");
        }

        private static Configuration ReadWithContext(byte[] data, string contextName)
        {
            try
            {
                var formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Other, contextName));
                using (var stream = new MemoryStream(CryptoHelper.DecryptBuffer(data)))
                {
                    return formatter.Deserialize(stream) as Configuration;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error reading configuration in the earlier format:");
                return null;
            }
        }
    }
}
