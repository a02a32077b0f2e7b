/*
 * Updater settings held as a lazily created singleton. On first access it reads the options file,
 * falling back to a default instance, then writes the result straight back so the file exists
 * afterwards. SaveUpdaterOptions writes later changes to the same path.
 */
using System;
using SelsaRen.Common.UI;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Updater
{
    [Serializable]
	public class UpdateOptions : IUpdaterOptions, IThemeOptions
	{
		public static UpdateOptions Instance => m_instance.Value;
		/// <summary>
		/// Lazy delays the file read until Instance is first used and runs it only once.
		/// </summary>
		private static readonly Lazy<UpdateOptions> m_instance = new Lazy<UpdateOptions>(() => UpdateOptions.InitializeAndLoad());

		public UpdateOptions()
		{
			this.CheckForUpdatesAtStartup = true;
			this.ShowPatches = true;
		}

		/// <summary>
		/// Open or create updater options
		/// </summary>
		public static UpdateOptions InitializeAndLoad()
		{
			UpdateOptions options = FileSystem.FromFile<UpdateOptions>(FileSystem.MonitorUpdaterOptions, new UpdateOptions());

			FileSystem.ToFile(options, FileSystem.MonitorUpdaterOptions);

			return options;
		}
        public bool CheckForUpdatesAtStartup { get; set; }
        public bool ShowPatches { get; set; }
        /// <summary>
        /// Defaults to true through an initializer, separate from the constructor's two defaults.
        /// </summary>
        public bool DontShowRenewal { get; set; } = true;
        public void SaveUpdaterOptions()
        {
            FileSystem.ToFile(this, FileSystem.MonitorUpdaterOptions);
        }
        public string Theme { get; set; }    
	}
}
