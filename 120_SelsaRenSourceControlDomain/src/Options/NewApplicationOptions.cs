using System.IO;
using Newtonsoft.Json;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions;

namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The add-in's options and links, kept as JSON beside the old XML options file.
    /// </summary>
    public class NewApplicationOptions
    {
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

        public LinksCollection LinksCollection { get; set; } = new LinksCollection();

        public static NewApplicationOptions Load(string path)
        {
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<NewApplicationOptions>(File.ReadAllText(path))
                : null;
        }

        public void Save()
        {
            lock (s_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(OptionsFilePath));
                File.WriteAllText(OptionsFilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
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
