// Program's folder fields for the library layer while Program.cs (the WinForms start) is not in the build; drop this file when Program.cs joins.
using System;
using System.IO;

namespace SelsaRen.Defrag.UI
{
    static class Program
    {
        public static readonly string ProgramDataFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDefrag");

        public static readonly string DocumentsFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen", "SelsaRen Defrag");

        public static readonly string AgentSetupFileName = "SelsaRenDefragAgent.exe";

        public static string ProgramFolder;
    }
}
