/*
 * Entry point that passes the command-line arguments to an empty hook, then to
 * ProductInstallerConsole.Main, and returns its result as the exit code.
 */
using SelsaRen.Comply.Installer.CommandLineInterface;
using System;

namespace SelsaRen.Comply.Installer.Console
{
    static class Program
    {
        /// <summary>
        /// Runs the main thread in a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            RedirectForTestingInNonReleaseBuild(args);

            return ProductInstallerConsole.Main(args);
        }

        private static void RedirectForTestingInNonReleaseBuild(string[] args)
        {
        }
    }
}
