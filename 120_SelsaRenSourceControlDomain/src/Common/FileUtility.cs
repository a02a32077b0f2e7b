using System;
using System.IO;

namespace SelsaRen.SourceControl.Domain
{
    /// <summary>
    /// The add-in's folders: its application-data folder (options, working copies) and its temp folder.
    /// </summary>
    public static class FileUtility
    {
        public static string DefaultApplicationAppDataFolder { get; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen", "SelsaRenSourceControl");

        public static string ApplicationAppDataFolder { get; set; } = DefaultApplicationAppDataFolder;

        public static string TempFolder => Path.Combine(Path.GetTempPath(), "SelsaRenSourceControl");

        public static string GetTempPath(string folder)
        {
            var path = Path.Combine(TempFolder, folder);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
