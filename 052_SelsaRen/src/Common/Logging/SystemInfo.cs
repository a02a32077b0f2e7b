/*
 * Builds a plain text report of the application name, version and process bitness, the current
 * time, OS, memory, region, every loaded assembly and, when given, an exception with its inner
 * chain. OS and memory are read through WMI queries, and either line is silently left out if its
 * query fails. LogsPacker stores this report as the first archive entry.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text;

using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Logging
{
	public static class SystemInfo
	{
		private const string SEPARATOR_LINE = "-----------------------------";

		public static string GetSystemInfo(Exception exception = null)
		{
			var builder = new StringBuilder();

			using (var writer = new StringWriter(builder))
			{
				writer.WriteLine($"Application: {ProductInfo.Instance.ProductName} {ProductInfo.Instance.FormatVersion} ({GetProcessBits()})");

				DateTime dateTime = DateTime.Now;
				writer.WriteLine($"Date: {dateTime.ToShortDateString()} {dateTime.ToLongTimeString()}");

				if (!String.IsNullOrWhiteSpace(ProductInfo.Instance.AdditionalInformation))
				{
					writer.WriteLine($"Additional information: {ProductInfo.Instance.AdditionalInformation}");
				}

				writer.WriteLine(SEPARATOR_LINE);

				WriteOSInfo(writer);
				WriteMemInfo(writer);

				writer.WriteLine($"Region: {CultureInfo.CurrentCulture.DisplayName}");

				writer.WriteLine(SEPARATOR_LINE);
				writer.WriteLine($"Loaded assemblies:");
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					writer.WriteLine(asm.FullName);
				}

				WriteException(writer, exception);
			}

			return builder.ToString();
		}
		private static string GetProcessBits()
		{
			// This reports the bitness of the running process, not of the OS: a 4-byte pointer
			// means a 32-bit process.
			return IntPtr.Size == 4 ? @"x86" : @"x64";
		}
		private static void WriteException(TextWriter writer, Exception exception)
		{
			if (exception == null)
				return;

			bool first = true;
			writer.WriteLine(SEPARATOR_LINE);
			writer.WriteLine($"Exception:");
			// Walks the InnerException chain from the outermost exception inward; only the first
			// block is labelled "Exception:", and a null message, source or stack trace prints
			// "-".
			for (var ex = exception; ex != null; ex = ex.InnerException)
			{
				writer.Write(first ? "Exception: " : "Inner Exception: ");
				first = false;
				writer.WriteLine($"{ex.GetType()}");

				writer.Write("Message: ");
				writer.WriteLine(ex.Message ?? "-");

				writer.Write("Source: ");
				writer.WriteLine(ex.Source ?? "-");

				writer.Write("Stack Trace: ");
				writer.WriteLine(ex.StackTrace?.Trim() ?? "-");
			}
		}

		private static void WriteMemInfo(TextWriter writer)
		{
			try
			{
				ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_ComputerSystem");
				var query = searcher.Get();

				if (query.Cast<ManagementObject>().FirstOrDefault() is ManagementObject info)
				{
					// TotalPhysicalMemory is in bytes, so dividing twice by 1024 gives whole
					// megabytes, such as 17179869184 bytes giving 16384 MB.
					ulong m = (ulong)info["TotalPhysicalMemory"] / 1024 / 1024;
					writer.WriteLine($"Memory: {m} MB");
				}
			}
			catch { }
		}

		private static void WriteOSInfo(TextWriter writer)
		{
			try
			{
				ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
				var query = searcher.Get();
				if (query.Cast<ManagementObject>().FirstOrDefault() is ManagementObject info)
				{
					var caption = ((string)info["Caption"]).Trim();
					var version = (string)info["Version"];
					var arch = (string)info["OSArchitecture"];
					// Locale is written as the raw WMI value without conversion.
					var locale = info["Locale"];
					writer.WriteLine($"OS: {caption} {version} {arch} {locale}");
				}
			}
			catch { }
		}
	}
}
