using System.IO;
using Newtonsoft.Json;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions;

namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// Writes the options and the user's defaults as JSON, beside the old XML files they replace.
    /// </summary>
    public static class OptionsSerializationHelper
    {
        public static string MyDefaultsFilePath = ApplicationOptions.OptionsMyDefaultsFilePath.Replace(".xml", ".json");

        public static void SerializeOptions()
        {
            NewApplicationOptions.Instance.Save();
        }

        public static void SerializeMyDefaults(MyDefaultsOptions myDefaults)
        {
            if (myDefaults == null)
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(MyDefaultsFilePath));
            File.WriteAllText(MyDefaultsFilePath, JsonConvert.SerializeObject(myDefaults, Formatting.Indented));
        }
    }
}
