/*
 * Keeps one process-wide settings object that is read from and written to the options file as XML.
 * It groups internal and public settings sections with telemetry and sign-in values. Instance
 * hands out the shared object and creates defaults on first use. Load replaces that object with
 * the file's contents, and Save writes it back and raises TelemetryOptionsChanged.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Search.Forms;
using SelsaRen.Search.Options.Internal;
using System.Xml.Serialization;

namespace SelsaRen.Search.Options
{
    /// <summary>
    /// Process-wide settings object, written to and read from Options.xml with the SelsaRenSearch
    /// root element.
    /// </summary>
    [XmlRoot(ElementName = "SelsaRenSearch", IsNullable = false)]
    public class ApplicationOptions : FormattingOptions, ITelemetryOptions
    {
        public event Action TelemetryOptionsChanged;
        public const string OPTIONS_FILE_NAME = "Options.xml";

        /// <summary>
        /// Shared by Instance, Load and Save. Load swaps in a new object, so references taken
        /// earlier keep the old settings.
        /// </summary>
        static ApplicationOptions s_options = null;
        static object s_lockObj = new object();

        public string AzureInteractiveClientId { get; set; } = string.Empty;
        public string AzureInteractiveRedirectUrl { get; set; } = string.Empty;

        public bool TelemetryOn { get; set; } = true;

        ApplicationOptions()
        {
            Internal = new InternalOptions();
            Public = new PublicOptions();
        }

        public static ApplicationOptions Instance
        {
            get
            {
                if (s_options != null)
                    return s_options;

                lock (s_lockObj)
                    s_options = new ApplicationOptions();

                return s_options;
            }
        }

        [XmlElement(ElementName = "InternalOptions", IsNullable = false)]

        public InternalOptions Internal { get; set; }
        /// <summary>
        /// Has no setter, so XmlSerializer leaves it out of the file.
        /// </summary>
        public SearchOptionsForm OptionsForm { get => SearchOptionsForm.Instance; }
 
        [XmlElement(ElementName = "PublicOptions", IsNullable = false)]
        public PublicOptions Public { get; set; }

        public void Load()
        {
            // With no file yet, the current defaults stay in place.
            if (!File.Exists(Helper.OptionsFilePath)) return;
            s_options = ProfileHelper.Deserialize<ApplicationOptions>(File.ReadAllText(Helper.OptionsFilePath));
        }

        public void Save()
        {
            try
            {
                // Serializes the shared object, not necessarily this one. The event fires before
                // the disk write, so handlers run even if writing fails.
                string serialized = ProfileHelper.Serialize(s_options);
                TelemetryOptionsChanged?.Invoke();

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(serialized);

                if (!Directory.Exists(Helper.SettingsFolder))
                    Directory.CreateDirectory(Helper.SettingsFolder);

                doc.Save(Helper.OptionsFilePath);
            }
            catch (Exception ex)
            {
                // Failures are shown and logged but not rethrown, so callers cannot tell whether
                // the file was saved.
                MetroMessage.Exception((IWin32Window)null, ex);
                SearchLogger.Instance.Exception(ex);
            }
        }
    }
}
