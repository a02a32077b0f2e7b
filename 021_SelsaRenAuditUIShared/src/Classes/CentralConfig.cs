/*
 * Holds the central service's host name and port as one machine-wide setting in CentralConfig.xml
 * under the common application data folder, so every user of the machine shares it. Load creates
 * the instance on first access, from the file or from constructor defaults. SetCentralConfig
 * changes the values and rewrites the file, and Communication reads them when it builds a
 * connection.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.UI.Shared.Classes
{
	[Serializable]
	public class CentralConfig
	{
		private static readonly Lazy<CentralConfig> m_instance =
		new Lazy<CentralConfig>(() => Load());
		public static CentralConfig Instance { get { return m_instance.Value; } }

		static string s_centralFileName;
		private CentralConfig()
		{
			// Defaults to the local machine and this port when no file exists or loading fails.
			CentralHostName = Environment.MachineName;
			CentralPort = 64561;
		}

		public string CentralHostName { get; set; }
		public int CentralPort { get; set; }
		private static string CentralFilename
		{
			get
			{
				if (s_centralFileName == null)
				{
					s_centralFileName = $"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\\SelsaRen\\SelsaRenAudit\\CentralConfig.xml";
				}

				return s_centralFileName;
			}
		}

		public static bool ConfigExists()
		{
			return File.Exists(CentralFilename);
		}

		public void SetCentralConfig(string centralHostName, int centralPort)
		{
			// The new values stay in memory even if writing the file fails, since errors are only
			// logged.
			CentralHostName = centralHostName;
			CentralPort = centralPort;
			using (StreamWriter writer = new StreamWriter(CentralFilename))
			{
				try
				{
					var serializer = new XmlSerializer(typeof(CentralConfig));
					serializer.Serialize(writer, this);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
		}

		private static CentralConfig Load()
		{
			if (!ConfigExists())
				return new CentralConfig();

			using (StreamReader reader = new StreamReader(CentralFilename))
			{
				try
				{
					var serializer = new XmlSerializer(typeof(CentralConfig));
					return (CentralConfig)serializer.Deserialize(reader);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
			return new CentralConfig();
		}
	}
}
