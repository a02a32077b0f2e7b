using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions;

namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The add-in's options and links, kept as JSON beside the old XML options file.
    /// </summary>
    public class NewApplicationOptions : SelsaRen.Common.ReactiveTelemetry.ITelemetryOptions
    {
        private bool m_telemetryOn = true;

        private static readonly object s_lock = new object();

        private static NewApplicationOptions s_instance;

        public static string OptionsFilePath = ApplicationOptions.OptionsFilePath.Replace(".xml", ".json");

        public static NewApplicationOptions Instance
        {
            get
            {
                lock (s_lock)
                {
                    return s_instance ?? (s_instance = Load(OptionsFilePath) ?? new NewApplicationOptions());
                }
            }
        }

        public ShortcutsModel Shortcuts { get; set; } = new ShortcutsModel();

        public GeneralOptionsModel General { get; set; } = new GeneralOptionsModel();

        public OptionsActionCenter ActionCenter { get; set; } = new OptionsActionCenter();

        public LinkDatabaseInfoCollection LinksCollection { get; set; } = new LinkDatabaseInfoCollection();

        /// <summary>
        /// Whether usage data is sent (the general options' telemetry box); a change is announced.
        /// </summary>
        public bool TelemetryOn
        {
            get { return m_telemetryOn; }
            set
            {
                m_telemetryOn = value;
                TelemetryOptionsChanged?.Invoke();
            }
        }

        public event System.Action TelemetryOptionsChanged;

        public static NewApplicationOptions Load(string path)
        {
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<NewApplicationOptions>(File.ReadAllText(path))?.Unsafe()
                : null;
        }

        public void Save()
        {
            lock (s_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(OptionsFilePath));
                // passwords the links keep encrypted are written encrypted; Load's Unsafe reads them back
                JObject json = JObject.FromObject(this);
                for (int i = 0; i < LinksCollection.Links.Count; i++)
                {
                    SourceControlConnectionInfo info = LinksCollection.Links[i].SourceControlConnectionInfo;
                    if (info != null && info.StoreEncryptedPassword)
                        json["LinksCollection"]["Links"][i]["SourceControlConnectionInfo"]["Password"] = Password.Encrypt(info.Password);
                }
                File.WriteAllText(OptionsFilePath, json.ToString(Formatting.Indented));
            }
        }

        public void UpdateInstance(NewApplicationOptions options)
        {
            lock (s_lock)
            {
                s_instance = options;
            }
        }
    }
}
