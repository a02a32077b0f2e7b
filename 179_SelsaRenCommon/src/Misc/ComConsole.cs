/*
 * Decides console mode from the profile or console command-line switch, and flushes standard
 * output and error when console mode ends.
 */
using System;

using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Misc
{
	static public class ComConsole
	{
		public static bool InitializeConsoleMode(string[] args = null)
		{
			bool isConsole = CliSwitchCollection.IsProfileSwitchSpecified(args) || CliSwitchCollection.IsConsoleSwitchSpecified(args);
			return isConsole;
		}

		public static void UninitializeConsoleMode()
		{
			Console.Out.Flush();
			Console.Error.Flush();
		}
	}
}
