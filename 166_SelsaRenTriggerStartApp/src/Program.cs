/*
 * Sets up process-wide debug logging, then runs Startup with the command-line arguments and
 * returns its return_code as the exit code.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Trigger.Core;


namespace SelsaRen.Trigger.StartApp
{
    internal class Program
    {
        private static void InitLogging(ref string[] arguments)
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Trigger);
            Logger.Level = LoggingLevel.Debug;
            Logger.LogFolder = FileSystem.Instance.LogFolderName;
            Logger.LogFileName = FileSystem.Instance.LogFileName; 
        }
        
        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // Logging is configured before Startup runs, so its work can be logged.
            InitLogging(ref args); 

            Startup startup = new Startup(args);
            return startup.return_code;
        }
    }
}
