// Program's folder and name fields for the scan layer while Program.cs (the WinForms start) is not in the build; drop this file when Program.cs joins.
using System;
using System.IO;

namespace SelsaRen.Discover.UI
{
    internal static class Program
    {
        public static readonly string AppDataFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen",
            "SelsaRen Discover");

        public static readonly string AppName = "SelsaRen Discover";
    }
}
