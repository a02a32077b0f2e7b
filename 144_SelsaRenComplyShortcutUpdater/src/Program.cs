/*
 * Points an existing Windows shortcut file at a new target through the WSH COM object model. Both
 * paths must name existing files. The shortcut's target and working directory are then set, and
 * the shortcut is saved. Each failure prints a message and sets exit code -1, while success sets
 * 0.
 */
using System;
using System.IO;

namespace SelsaRen.Comply.ShortcutUpdater 
{
    class Program 
    {
        static void Main(string[] args) 
        {
            // Exactly two arguments are accepted, shortcut first and target second; any other
            // count exits before the file system is touched.
            if (args.Length != 2) 
            {
                Console.WriteLine("Wrong arguments: expected number of arguments is 2: shortcutFilename and shortcutTarget");
                System.Environment.ExitCode = -1;
                return;
            }

            string pathToShortcutToUpdate = args[0];
            string pathToFileAssociatedWithShortcut = args[1];

            if (!File.Exists(pathToShortcutToUpdate)) 
            {
                Console.WriteLine("Shortcut doesn't exist: " + pathToShortcutToUpdate);
                System.Environment.ExitCode = -1;
                return;
            }

            if (!File.Exists(pathToFileAssociatedWithShortcut)) 
            {
                Console.WriteLine("Shortcut target path doesn't exist:" + pathToFileAssociatedWithShortcut);
                System.Environment.ExitCode = -1;
                return;
            }

            Console.WriteLine(String.Format("Updating shortcut: {0} to point to {1}.", pathToShortcutToUpdate, pathToFileAssociatedWithShortcut));

            try 
            {
                IWshRuntimeLibrary.WshShellClass shell = new IWshRuntimeLibrary.WshShellClass();
                // For an existing file at this path, CreateShortcut loads its current settings, so
                // unset properties keep their values on save.
                IWshRuntimeLibrary.IWshShortcut shortcut = shell.CreateShortcut(pathToShortcutToUpdate) as IWshRuntimeLibrary.IWshShortcut;
                shortcut.TargetPath = pathToFileAssociatedWithShortcut;
                // The target's folder becomes the working directory, e.g. C:\Tools\app.exe gives
                // C:\Tools.
                shortcut.WorkingDirectory = Path.GetDirectoryName(pathToFileAssociatedWithShortcut); ;

                // Nothing is written until Save; an exception here or above falls to the catch.
                shortcut.Save();

                Console.WriteLine("Shortcut updated.");
                // Exit with no error code.
                System.Environment.ExitCode = 0;
            }
            catch (Exception ex) 
            {
                Console.WriteLine("Error updating shortcut: " + ex.ToString());
                System.Environment.ExitCode = -1;
            }
        }
    }
}
