using System;
using System.IO;
using System.Threading;
using SelsaRen.Common.DependencyExplorer.Integration;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.DependencyExplorerConsole
{
    /// <summary>
    /// The renderer DependencyExplorerWrapper starts. It announces itself with the finish file, then
    /// serves the requests the wrapper leaves in the shared temp folder: a database file (which
    /// database to load, and how to draw) and image files (which object to draw, and where).
    /// Each request file is deleted once served, which is what the wrapper waits for.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// With no request for this long the program ends by itself.
        /// </summary>
        private static readonly TimeSpan s_idleLimit = TimeSpan.FromMinutes(10);

        [STAThread]
        private static int Main(string[] args)
        {
            var renderer = new ImageRenderer();
            if (File.Exists(FileSystem.FinishFile))
                File.Delete(FileSystem.FinishFile);
            File.WriteAllText(FileSystem.FinishFile, string.Empty);

            DateTime lastRequest = DateTime.Now;
            while (DateTime.Now - lastRequest < s_idleLimit)
            {
                if (File.Exists(FileSystem.DatabaseFile))
                {
                    DatabaseInfo database = Read<DatabaseInfo>(FileSystem.DatabaseFile);
                    try
                    {
                        renderer.Load(database);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                        Console.Error.WriteLine(ex);
                    }
                    File.Delete(FileSystem.DatabaseFile);
                    lastRequest = DateTime.Now;
                }

                if (File.Exists(FileSystem.CreateImageFile))
                {
                    ImageInfo image = Read<ImageInfo>(FileSystem.CreateImageFile);
                    try
                    {
                        renderer.CreateImage(image);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                        Console.Error.WriteLine(ex);
                    }
                    File.Delete(FileSystem.CreateImageFile);
                    lastRequest = DateTime.Now;
                }

                Thread.Sleep(100);
            }
            return 0;
        }

        /// <summary>
        /// The wrapper may still be writing the file: reading is tried again until it parses.
        /// </summary>
        private static T Read<T>(string path) where T : class
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return Serialization.FromFileLockWait<T>(path);
                }
                catch (Exception) when (attempt < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
