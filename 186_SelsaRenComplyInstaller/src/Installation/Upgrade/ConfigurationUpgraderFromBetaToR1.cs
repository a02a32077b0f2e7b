using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
	public class ConfigurationUpgraderFromBetaToR1
	{
		/// <summary>
		/// Upgrades default and server configurations in existing CRD (Beta).
		/// </summary>
		public static void Upgrade(string crdConnectionString)
		{
			// Create CRD API
			ComplyDbManager crdManager = new ComplyDbManager(crdConnectionString, null);
				
			// List all Comply instances
			LogHelper.Log("Detected Beta CRD (2013.1.1090.0). Updating configurations.");

			// Iterate over all instances
			foreach (ComplyInstanceEntity instance in crdManager.ComplyInstances)
			{
				// Query for the corresponding configuration entity in the CRD manager
				// Set configuration data for configuration entity and get it from database
				ConfigurationEntity configEntity = crdManager.Configurations.Where(s => s.Id == instance.ConfigurationID).FirstOrDefault();

				// Each instance is rebuilt starting from the default configuration and saved on
				// its own.
				configEntity.Data = UpgradeConfigurationData(configEntity.Data, new InstanceData(instance.AsInstance(), ComplyFileSystem.DefaultFolder), true);

				// Save changes to database
				crdManager.Save();
			}
		}

		public static byte[] UpgradeConfigurationData(byte[] configData, InstanceData data, bool startFromDefaultConfiguration)
		{
			Configuration configuration = null;
			try
			{
				// A null result is turned into an exception so it takes the same fallback path as
				// a decryption or format failure.
				configuration = Configuration.CryptoDeserializeConfiguration(configData);
				if (configuration == null)
				{
					throw new ApplicationException("Error deserializing configuration");
				}
			}
			catch (Exception e)
			{
				LogHelper.Warn("Error deserializing configuration for {0} ({1}): {2}", data.Instance.Name, data.Instance.IsCentral ? "Central" : "", e);

				LogHelper.Log("Attempting to read obfuscated configuration...");
				configuration = TryToReadBetaConfiguration(configData, data, startFromDefaultConfiguration);
				if (configuration == null)
				{
					LogHelper.Log("Failed to read obfuscated configuration. Creating default configuration.");
					configuration = ConfigurationBuilder.BuildDefaultConfiguration(data, true);
				}
			}
			// Whichever path produced the configuration, it is written back in the current
			// encrypted format, so even a freshly built default replaces the stored bytes.
			return Configuration.CryptoSerializeConfiguration(configuration);
		}

		/// <summary>
		/// Tries to read configuration in beta (obfuscated). <paramref name="startFromDefault"/> 
		/// determines whether to overlay obfuscated settings over the default configuration.
		/// </summary>
		public static Configuration TryToReadBetaConfiguration(byte[] configData, InstanceData data, bool startFromDefault)
		{
			Configuration configuration = null;
			try
			{
				SelsaRen.Comply.Shared.Tuple<string, InstanceId, Configuration> context = new SelsaRen.Comply.Shared.Tuple<string, InstanceId, Configuration>("TryFromBetaObfuscated", data.Instance, null);
				StreamingContext streamingContext = new StreamingContext(StreamingContextStates.Other, context);
				BinaryFormatter bf = new BinaryFormatter(null, streamingContext);

				MemoryStream stream = new MemoryStream(CryptoHelper.DecryptBuffer(configData));
				stream.Position = 0;

				Configuration deserialized = bf.Deserialize(stream) as Configuration;

				Configuration defaultConfig = context.Item3;

				// When startFromDefault is true, the deserialized object is dropped and only
				// context.Item3 is returned. Item3 starts null and stays null unless
				// deserialization fills it, and a null result makes the caller build a default
				// configuration.
				configuration = startFromDefault ? defaultConfig : deserialized;

			}
			catch (Exception e)
			{
				// Any failure is logged and reported as null rather than thrown.
				LogHelper.Log(e, "Error trying to read from Beta obfuscated configuration:");
			}

			return configuration;
		}

	}
}
