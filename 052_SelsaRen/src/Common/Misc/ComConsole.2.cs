/*
 * Decides from the command-line switches whether the program runs in console mode. When that mode
 * ends, it flushes the console's standard output and error writers so that no buffered text is
 * lost.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Misc
{
    public static class ComConsole
    {
        #region InitializeConzoleMode Methods

        public static bool InitializeConsoleMode(string[] args = null)
        {
            // True when either the profile switch or the console switch is present in args.
            return CliSwitchCollection.IsProfileSwitchSpecified(args) 
                || CliSwitchCollection.IsConsoleSwitchSpecified(args);
        }

        #endregion

        #region UninitializeConsoleMode Methods

        public static void UninitializeConsoleMode()
        {
            Console.Out.Flush();
            Console.Error.Flush();
        }

        #endregion
    }
}
