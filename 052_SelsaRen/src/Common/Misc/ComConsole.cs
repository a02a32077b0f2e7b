using System;
using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Decides console mode from switches and flushes both streams when that mode ends.
    /// </summary>
    public static class ComConsole
    {
        /// <summary>
        /// Checks whether console mode applies, i.e. whether any of the -profile or -console switches has been issued
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool InitializeConsoleMode(string[] args = null)
        {
            // Null args are passed on as given to the switch checks.
            return (CliSwitchCollection.IsProfileSwitchSpecified(args) || 
                CliSwitchCollection.IsConsoleSwitchSpecified(args));
        }

        /// <summary>
        /// Uninitializes console mode
        /// </summary>
        public static void UninitializeConsoleMode()
        {
            // Flushes both writers so buffered text is out before the process exits.
            Console.Out.Flush();
            Console.Error.Flush();
        }
    }   
}
