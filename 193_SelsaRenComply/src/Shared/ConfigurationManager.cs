using System;
using System.IO;
using SelsaRen.Common.Logging;


namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// Class for loading and saving system and instance configurations
	/// </summary>
    public static class ConfigurationManager
    {
		/// <summary>
		/// Deletes the configuration.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <returns><c>true</c> if no configuration file remains in place.</returns>
        public static Boolean DeleteConfiguration(InstanceId instance)
        {
            // If the file cannot be deleted, it may be renamed instead, so "deleted" here means
            // only that the file is no longer at the configuration path.
            String configFile = ComplyFileSystem.ComplyAuditConfiguration(instance);

            if (File.Exists(configFile))
            {
                // Clears the Hidden attribute that SaveConfiguration sets, so the delete or rename
                // is not refused because of it.
                File.SetAttributes(configFile, FileAttributes.Normal);
                Boolean renameOrDeleteFileWorked = Helpers.FileSystemTester.TryDeleteOrRenameFile(configFile, "ConfigOld.config");
                return renameOrDeleteFileWorked;
            }
            return true;
        }

		/// <summary>
		/// Loads the configuration.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>The configuration, or <c>null</c> if it could not be loaded.</returns>
        public static Configuration LoadConfiguration(InstanceData data)
        {
            try
            {
                String configFile = ComplyFileSystem.ComplyAuditConfiguration(data.Instance);

                // A missing file returns null, the same result as a failed read. Callers treat
                // null as "use the defaults".
                if (!File.Exists(configFile))      //probably fresh install
                {
                    Logger.Warning("Configuration file doesn't exists, using default configuration!");
                    return null;
                }

                using (FileStream stream = new FileStream(configFile, FileMode.Open, FileAccess.Read))
                {
                    byte[] serializedConfigurtion = new byte[stream.Length];
                    stream.Read(serializedConfigurtion, 0, serializedConfigurtion.Length);

                    return Configuration.CryptoDeserializeConfiguration(serializedConfigurtion);
                }
            }
            catch (Exception ex)
            {
                // Logs and returns null instead of propagating any read or decryption error.
                Logger.Exception(ex);
                return null;
            }
        }

		/// <summary>
		/// Saves the configuration.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="config">The configuration.</param>
		/// <returns>Always <c>true</c>.</returns>
        public static Boolean SaveConfiguration(InstanceId instance, Configuration config)
        {
            // Runs first because the saved file is Hidden, and FileMode.Create refuses to
            // overwrite a hidden file. The result is ignored, so a failure here surfaces as an
            // exception from the FileStream below.
            DeleteConfiguration(instance);

            String configFile = ComplyFileSystem.ComplyAuditConfiguration(instance);

            using (FileStream stream = new FileStream(configFile, FileMode.Create, FileAccess.Write))
            {
                byte[] serializedConfiguration = Configuration.CryptoSerializeConfiguration(config);
                stream.Write(serializedConfiguration, 0, serializedConfiguration.Length);
            }

            // Set only after the stream is closed. The next save depends on DeleteConfiguration
            // clearing this attribute.
            File.SetAttributes(configFile, FileAttributes.Hidden);

            return true;
        }

    }
}
