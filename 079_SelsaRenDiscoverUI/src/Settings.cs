/*
 * Holds the user's options: export paths, skin, update, telemetry and SMTP settings. It implements
 * the theme, updater and telemetry option interfaces, so Program passes Settings.Instance to all
 * three. Options are stored in DiscoverOptions.xml under the per-user data folder as XmlSerializer
 * output encrypted with StringCipher. Load first migrates a plain Settings.xml from that folder,
 * writes defaults when no file exists, and then returns a newly deserialized object. Save raises
 * TelemetryOptionsChanged on every successful write, but raises Changed only when asked to.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Discover.UI;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Helpers;

namespace SelsaRen.Discover.UI
{
    public class Settings : IThemeOptions, IUpdaterOptions, ITelemetryOptions
    {
        private string FilePath;
        /// <summary>
        /// Plain, unencrypted XML that Load reads once and deletes after its values are saved in
        /// the new format.
        /// </summary>
        private string FilePathOld = Path.Combine(Program.AppDataFolder, "Settings.xml");

        private const string PASSPHRASE = "PASSPHRASE_PLACEHOLDER";

        /// <summary>
        /// Instance is the object that Load returns. When the file exists, that is a newly
        /// deserialized Settings, not the one this factory constructed.
        /// </summary>
        private static Lazy<Settings>
            m_instance = new Lazy<Settings>(() => new Settings().Load());

        /// <summary>
        /// The initializer runs in the constructor, so it also applies when XmlSerializer creates
        /// an object from a file that lacks this element.
        /// </summary>
        public bool TelemetryOn { get; set; } = true;

        public Settings()
        {
            FilePath = Path.Combine(Program.AppDataFolder, "DiscoverOptions.xml");
        }

        public event EventHandler Changed;

        #region Directories

        public string PdfName { get; set; }

        public string PdfPath { get; set; }

        public string ImgPath { get; set; }

        public string HtmlPath { get; set; }

        public string CsvPath { get; set; }

        public string XmlPath { get; set; }

        public string ReportsSavePath { get; set; }

        #endregion

        public static Settings Instance => m_instance.Value;

        public bool CheckForUpdatesAtStartup { get; set; }

        public bool CheckXmlFileUpdateAtStartup { get; set; }

        public bool DontShowRenewal { get; set; }

        public bool ShowPatches { get; set; }

        public ExportOptions OptionsExport { get; set; }

        public string Skin { get; set; }

        public string Theme
        {
            // Theme is just another name for Skin: setting either one changes both.
            get => this.Skin; set => this.Skin = value;
        }

        #region SMTP

        public string SmtpServer { get; set; }

        /// <summary>
        /// Nullable, so no port stays null rather than 0.
        /// </summary>
        public int? Port { get; set; }

        public string EmailAddress { get; set; }

        public string EmailPassword { get; set; }

        public string Subject { get; set; }

        public bool EnableSsl { get; set; }

        #endregion

        public Settings Load()
        {
            try
            {
                // Migration: the old file's values are copied onto this object, then saved in the
                // encrypted format.
                if (File.Exists(FilePathOld))
                {
                    var serializer = new XmlSerializer(typeof(Settings));

                    using (StreamReader reader = new StreamReader(FilePathOld))
                    {
                        var settings = (Settings) serializer.Deserialize(reader);
                        settings.CopyPropertiesTo(settings, this);
                    }

                    // The old file is deleted only when the save succeeds, so a failed write
                    // leaves it in place to be migrated on the next start.
                    if (Save(true))
                        File.Delete(FilePathOld);
                }

                if (!File.Exists(FilePath))
                {
                    // With no file present, SetDefaults saves the defaults, so the read below
                    // normally finds a file. If that save fails, ReadAllBytes throws and the catch
                    // returns a fresh object.
                    SetDefaults();
                    if (File.Exists(FilePath))
                        Load();
                }

                    using (var reader = new StringReader(StringCipher.Decrypt(File.ReadAllBytes(FilePath), PASSPHRASE)))
                    {
                        var xml = new XmlSerializer(typeof(Settings));

                        // The returned object is new; values copied onto this object during
                        // migration reach the caller only through the file.
                        return (Settings) xml.Deserialize(reader);
                    }
            }
            catch (Exception ex)
            {
                // Any failure gives a fresh Settings with constructor values only: TelemetryOn is
                // true, everything else is null or false, and SetDefaults is not applied.
                Logger.Warning(SelsaRen.Discover.UI.Properties.Resources.CannotLoadSettingsExceptionMessage, ex);
                return new Settings();
            }
        }
        
        /// <summary>
        /// Raised on every successful write, whatever value invokeOnChanged has.
        /// </summary>
        public event Action TelemetryOptionsChanged;

        /// <summary>
        /// Returns true only when the file has been written. With the default argument it also
        /// raises Changed, after TelemetryOptionsChanged.
        /// </summary>
        public bool Save(bool invokeOnChanged = true)
        {
            try
            {
                var dir = Path.GetDirectoryName(FilePath);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                var sb = new StringBuilder();
                using (var writer = new StringWriter(sb))
                {
                    var xml = new XmlSerializer(typeof(Settings));
                    xml.Serialize(writer, this);

                    var encrypted = StringCipher.Encrypt(sb.ToString(), PASSPHRASE);
                    File.WriteAllBytes(FilePath, encrypted);
                    TelemetryOptionsChanged?.Invoke();
                }

                if (invokeOnChanged)
                    OnChanged();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(SelsaRen.Discover.UI.Properties.Resources.CannotSaveSettingsExceptionMessage, ex);
                return false;
            }
        }

        /// <summary>
        /// Used through the updater options interface; it writes the file without raising Changed.
        /// </summary>
        public void SaveUpdaterOptions()
        {
            Save(false);
        }

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same name-matching copy as in SchedulerList: writable properties with matching names get
        /// the source's values, and Instance, which has no setter, is skipped.
        /// </summary>
        private void CopyPropertiesTo<T, TU>(T source, TU dest)
        {
            var sourceProperties = typeof(T).GetProperties().Where(x => x.CanRead).ToList();
            var destProperties = typeof(TU).GetProperties().Where(x => x.CanWrite).ToList();

            foreach (var sourceProp in sourceProperties)
            {
                if (destProperties.Any(x => x.Name == sourceProp.Name))
                {
                    var p = destProperties.First(x => x.Name == sourceProp.Name);
                    if (p.CanWrite)
                    {
                        p.SetValue(dest, sourceProp.GetValue(source, null), null);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the skin, update checks, patch and renewal flags, export options and telemetry.
        /// The path and SMTP properties keep their values, and the file is written only if it does
        /// not exist yet.
        /// </summary>
        public void SetDefaults()
        {
            #region directories

            Skin = "Visual Studio 2013 Dark";
            CheckXmlFileUpdateAtStartup = true;

            #endregion

            ShowPatches = true;
            DontShowRenewal = false;


            OptionsExport = new ExportOptions();

            CheckForUpdatesAtStartup = true;
            ShowPatches = true;
            DontShowRenewal = false;
            TelemetryOn = true;

            if (!File.Exists(FilePath))
                Save();
        }
    }
}
