/*
 * Sets up logging and product info, runs the CRD upgrade and returns its result as the process
 * exit code; any exception that escapes is printed, logged and returned as -1.
 */
using System;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Console
{
	internal static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			try
			{
				// The logger settings are assigned before MainMethod runs, so the upgrade's
				// messages are logged with them.
				LogHelper.LogToConsole = false;
				ProductUrl.InitializeProductInfo(typeof(Program).Assembly);
				Common.Logging.Logger.LogFolder = Constants.LocalAppDataPath_New;
				Common.Logging.Logger.LogFileName = "SelsaRen.Audit.Upgrader.log";
				Common.Logging.Logger.Level = Common.Logging.LoggingLevel.Debug;

				// Return code is Process exit-code
				return SelsaRen.Comply.Installer.Console.UpgradeFrom2014.MainMethod(args);
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("Error upgrading CRD. " + ex.Message);
				LogHelper.Log(ex, "Error upgrading CRD");
				return -1;
			}
		}
	}
}
