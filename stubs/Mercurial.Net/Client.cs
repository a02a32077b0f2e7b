// Stand-in for Mercurial.Net (not served): the hg command-line client it drives, found on the PATH.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Mercurial
{
	public static class Client
	{
		private static string s_clientPath;

		public static string ClientPath
		{
			get { return s_clientPath ?? (s_clientPath = FindClient()); }
		}

		public static Version CurrentVersion { get; set; }

		private static string FindClient()
		{
			string exe = Path.DirectorySeparatorChar == '\\' ? "hg.exe" : "hg";
			foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
			{
				if (dir.Length == 0)
					continue;
				string candidate = Path.Combine(dir, exe);
				if (File.Exists(candidate))
					return candidate;
			}
			return exe;
		}

		internal static void Execute(string workingDirectory, IMercurialCommand command)
		{
			command.Before();
			var arguments = new StringBuilder(command.Command);
			foreach (string argument in command.Arguments)
				arguments.Append(' ').Append(argument);
			foreach (string argument in command.AdditionalArguments)
				arguments.Append(' ').Append(Native(argument));

			var startInfo = new ProcessStartInfo(ClientPath, arguments.ToString())
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				RedirectStandardInput = true,
				WorkingDirectory = workingDirectory,
				StandardOutputEncoding = Encoding.UTF8,
				StandardErrorEncoding = Encoding.UTF8,
			};
			startInfo.EnvironmentVariables["HGPLAIN"] = "1";
			startInfo.EnvironmentVariables["HGENCODING"] = "utf-8";

			string output, error;
			int exitCode;
			using (var process = Process.Start(startInfo))
			{
				process.StandardInput.Close();
				var errorTask = process.StandardError.ReadToEndAsync();
				var outputTask = process.StandardOutput.ReadToEndAsync();
				// a timeout of zero or less sets no limit
				if (command.Timeout > 0 && !process.WaitForExit(command.Timeout * 1000))
				{
					try { process.Kill(); } catch (InvalidOperationException) { }
					throw new MercurialException("The hg " + command.Command + " command timed out after " + command.Timeout + " seconds");
				}
				process.WaitForExit();
				output = outputTask.Result;
				error = errorTask.Result;
				exitCode = process.ExitCode;
			}
			command.After(exitCode, output, error);
		}

		/// <summary>Windows paths in the driver's arguments become the platform's own.</summary>
		internal static string Native(string argument)
		{
			return Path.DirectorySeparatorChar == '/' && argument != null ? argument.Replace('\\', '/') : argument;
		}

		internal static string Quote(string argument)
		{
			return "\"" + Native(argument).Replace("\"", "\\\"") + "\"";
		}
	}

	public class MercurialException : Exception
	{
		public MercurialException(string message) : base(message)
		{
		}
	}

	public class MercurialExecutionException : MercurialException
	{
		public MercurialExecutionException(int exitCode, string message) : base(message)
		{
			ExitCode = exitCode;
		}

		public int ExitCode { get; private set; }
	}
}
