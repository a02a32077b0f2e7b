/*
 * Holds the per-user UI settings as one process-wide instance and stores them as XML in
 * Options.xml under FileSystem.UserFolder. Load reads the file into a temporary object and copies
 * its values onto the shared instance, so references to Instance stay valid. A missing or
 * unreadable file falls back to SetDefaults. Save writes the whole instance back, and
 * SaveUpdaterOptions routes the updater's save through it.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Audit.UI.Shared.Classes
{
	[Serializable]
	public class ApplicationOptions : IThemeOptions, IUpdaterOptions
	{
		/// <summary>
		/// Created on first access with property initializers only; values from disk arrive only
		/// after Load is called.
		/// </summary>
		private static readonly Lazy<ApplicationOptions> m_instance =
			new Lazy<ApplicationOptions>(() => new ApplicationOptions());
		public static ApplicationOptions Instance { get { return m_instance.Value; } }

		private static string s_optionsFileName;
		private static string OptionsFileName
		{
			get
			{
				if (s_optionsFileName == null)
				{
					// Resolved once and cached; reading UserFolder also creates the folder if it
					// is missing.
					s_optionsFileName = Path.Combine(FileSystem.UserFolder, "Options.xml");
				}

				return s_optionsFileName;
			}
		}

		/// <summary>
		/// Gets or sets value that repsonsible for turning on
		/// automatic check for updates.
		/// </summary>
		public bool CheckForUpdatesAtStartup { get; set; }

		public int InstanceResponseTimeout { get; set; }

		/// <summary>
		/// Gets or sets value that repsonsible for displaying
		/// application and server patches that are not released.
		/// </summary>
		public bool ShowPatches { get; set; }

		/// <summary>
		/// Gets or sets value that stores name of the
		/// selected UI theme.
		/// </summary>
		public string Theme { get; set; }

		/// <summary>
		/// Starts true for a new instance, and SetDefaults leaves it as it is.
		/// </summary>
		public bool PinServers { get; set; } = true;

		public bool DontShowRenewal { get; set; }


		public void CopyTo(ApplicationOptions options)
		{
			options.Theme = Theme;
			options.CheckForUpdatesAtStartup = CheckForUpdatesAtStartup;
			options.ShowPatches = ShowPatches;
			options.PinServers = PinServers;
			options.InstanceResponseTimeout = InstanceResponseTimeout;
		}

		public void Load()
		{
			if (!File.Exists(OptionsFileName))
			{
				SetDefaults();
				return;
			}
			using (StreamReader reader = new StreamReader(OptionsFileName))
			{
				try
				{
					var serializer = new XmlSerializer(typeof(ApplicationOptions));
					var appOptions = (ApplicationOptions)serializer.Deserialize(reader);
					appOptions.CopyTo(this);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					// A corrupt file is logged and replaced in memory by defaults; the file itself
					// stays until the next Save.
					SetDefaults();
				}
			}
		}

		public void Save()
		{
			using (StreamWriter writer = new StreamWriter(OptionsFileName))
			{
				try
				{
					var serializer = new XmlSerializer(typeof(ApplicationOptions));
					serializer.Serialize(writer, this);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
		}

		public void SaveUpdaterOptions()
		{
			Save();
		}

		public void SetDefaults()
		{
			Theme = Theming.GetDefaultTheme();
			CheckForUpdatesAtStartup = true;
			ShowPatches = false;
			InstanceResponseTimeout = 60;
		}
	}
}
