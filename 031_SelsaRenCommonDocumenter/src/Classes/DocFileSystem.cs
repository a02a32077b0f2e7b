using System;
using System.IO;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The documenter's folders: its application-data and documents folders are the
    /// product's own (ProductInfo), the default output, intermediary and selection-profile folders lie below them,
    /// and the last folder the user chose is kept for the next folder dialog.
    /// </summary>
    public static class DocFileSystem
    {
        private static string s_lastUsedDirectory;

        public static string DocAppDataFolder => ProductInfo.Instance.ApplicationAppDataFolder;

        public static string DocMyDocumentsFolder => ProductInfo.Instance.DefaultDirectory;

        public static string DefaultOutput => Path.Combine(DocMyDocumentsFolder, "Output");

        public static string DefaultIntermediaryFolder => Path.Combine(DocAppDataFolder, "Intermediary");

        public static string DefaultProfileSelectionFolder => Path.Combine(DocMyDocumentsFolder, "Selection Profiles");

        public static string DefaultHelp2CompilerPath => Path.Combine(Help2SdkFolder, "hxcomp.exe");

        public static string DefaultHelp2RegPath => Path.Combine(Help2SdkFolder, "hxreg.exe");

        public static string DefaultHelp2ExplorePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Microsoft Shared\Help 8\dexplore.exe");

        public static string LastUsedDirectory
        {
            get => string.IsNullOrEmpty(s_lastUsedDirectory) ? DefaultOutput : s_lastUsedDirectory;
            set => s_lastUsedDirectory = value;
        }

        /// <summary>
        /// The full form of a path: a rooted path is normalized, any other (a name inside a package store) is given as it is.
        /// </summary>
        public static string GetFullPath(string path)
        {
            if (string.IsNullOrEmpty(path) || !Path.IsPathRooted(path))
            {
                return path;
            }
            return Path.GetFullPath(path);
        }

        private static string Help2SdkFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Microsoft Help 2.0 SDK");
    }
}
