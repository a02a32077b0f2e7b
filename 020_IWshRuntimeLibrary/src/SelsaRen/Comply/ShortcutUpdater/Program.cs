/*
 * Repoints an existing Windows shortcut at a new target file from the command line. Main requires
 * exactly two arguments, both existing files, then opens the shortcut through the WSH COM shell,
 * sets target and working directory, and saves. Failures print a message and set exit code -1;
 * success sets 0.
 */
using System;
using System.IO;
using IWshRuntimeLibrary;

namespace SelsaRen.Comply.ShortcutUpdater
{
    class Program
    {
        static void Main(string[] args)
        {            
            if (args.Length != 2)
            {
                Console.WriteLine("Wrong arguments: expected number of arguments is 2: shortcutFilename and shortcutTarget");
                Environment.ExitCode = -1;
                return;
            }

            string shortcutFilename = args[0];
            string shortcutTarget = args[1];

            if (!File.Exists(shortcutFilename))
            {
                Console.WriteLine("Shortcut doesn't exist: " + shortcutFilename);
                Environment.ExitCode = -1;
                return;
            }

            // File.Exists is false for directories, so a folder target is rejected here.
            if (!File.Exists(shortcutTarget))
            {
                Console.WriteLine("Shortcut target path doesn't exist:" + shortcutTarget);
                Environment.ExitCode = -1;
                return;
            }

            Console.WriteLine(string.Format("Updating shortcut: {0} to point to {1}.", shortcutFilename, shortcutTarget));

            try
            {
                var shell = new WshShell();
                // CreateShortcut on an existing file loads its current settings, so Save keeps
                // properties not set below.
                var shortcut = shell.CreateShortcut(shortcutFilename) as IWshShortcut;
                shortcut.TargetPath = shortcutTarget;
                // For C:\Apps\tool.exe the working directory becomes C:\Apps.
                shortcut.WorkingDirectory = Path.GetDirectoryName(shortcutTarget);
                shortcut.Save();

                Console.WriteLine("Shortcut updated.");
                Environment.ExitCode = 0;
            }
            catch (Exception exc)
            {
                // COM errors from loading or saving land here; ToString adds the stack trace.
                Console.WriteLine("Error updating shortcut: " + exc.ToString());
                Environment.ExitCode = -1;
            }
        }
    }
}
