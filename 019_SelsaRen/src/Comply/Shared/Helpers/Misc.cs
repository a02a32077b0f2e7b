/*
 * Helpers for SQL Server names of the form server\instance, plus small utilities: reading an int
 * column as a nullable flag, chaining path segments, reading an embedded resource as text and
 * wrapping an InstanceName as an AuditingCommunicationId. ExpandServerName returns the machine
 * name for a bare local alias and sends every other name through ConfigureServerName.
 * ConfigureServerName maps local aliases to the machine name and drops the MSSQLSERVER instance
 * name.
 */
using System.Security.Cryptography;

namespace SelsaRen.Comply.Shared.Helpers
{
	using System;
	using System.Data.SqlClient;
	using System.Globalization;
	using System.IO;
	using System.Xml.Serialization;
	using SelsaRen.Comply.Shared;
	using SelsaRen.Comply.Shared.Communication;

	public static class Misc
	{
		public static bool? GetNullableBooleanFromNullableInt(this SqlDataReader reader, int index)
		{
			// DBNull, or any value not boxed as int, gives null. An int maps nonzero to true and
			// zero to false.
			var intValue = reader.GetValue(index) as int?;
			if (intValue == null)
			{
				return null;
			}

			bool boolValue = intValue.Value != 0;

			return boolValue;
		}

		public static string ConfigureServerName(string server)
		{
			CodeContract.ArgumentNotNull(server, "server");
			var parts = server.Split('\\');
			var serverName = parts[0];
			// Only a two-part name keeps its instance, so "a\b\c" yields just "a". Example:
			// "(local)\MSSQLSERVER" becomes the machine name alone.
			var serverInstance = parts.Length == 2 ? "\\" + parts[1] : string.Empty;

			if (null != serverName)
			{
				if (serverName.ToLower(CultureInfo.CurrentCulture) == "(local)" || serverName == "." || serverName == Environment.MachineName)
				{
					serverName = Environment.MachineName;
				}
			}

			if (serverInstance.Equals(@"\MSSQLSERVER"))
			{
				serverInstance = string.Empty;
			}

			return serverName + serverInstance;
		}

		public static string ExpandServerName(string server)
		{
			//handle when only a single . or (local) passed in
			if (server.Trim().Equals("(local)", StringComparison.InvariantCultureIgnoreCase) ||
				server.Trim().Equals(".", StringComparison.InvariantCultureIgnoreCase) ||
				server.Trim().Equals(Environment.MachineName, StringComparison.InvariantCultureIgnoreCase))
			{
				return Environment.MachineName;
			}

			var parts = server.Split('\\');

			if (parts.Length > 1)
			{
				return ConfigureServerName(server);
			}

			// A name without a backslash is taken as an instance on this machine: "SQL1" becomes
			// ".\SQL1", then the machine name plus \SQL1.
			return ConfigureServerName(@".\" + server);
		}

		public static string ExtractInstanceName(string fullInstanceName)
		{
			var parts = fullInstanceName.Split('\\');
			if (parts.Length == 1)
			{
				return null;
			}

			if (parts.Length == 2)
			{
				return parts[1];
			}

			// Reached only when the name holds two or more backslashes.
			throw new Exception(MiscFormatting.With("Can't split \"{0}\" to server and instance name.", fullInstanceName));
		}

		public static string ExtractServerName(this string fullInstanceName)
		{
			var parts = fullInstanceName.Split('\\');
			return parts[0];
		}

		public static string CombinePaths(string initialPath, params string[] paths)
		{
			string rez = initialPath;

			for (int i = 0; i < paths.Length; i++)
			{
				rez = Path.Combine(rez, paths[i]);
			}

			return rez;
		}

		public static AuditingCommunicationId ToCommunicationId(this InstanceName fullInstanceName)
		{
			return new AuditingCommunicationId(fullInstanceName);
		}

		public static string GetResourceString(System.Reflection.Assembly assembly, string resourceName)
		{
			Stream stream = null;

			try
			{
				stream = assembly.GetManifestResourceStream(resourceName);
				if (stream == null)
				{
					throw new ArgumentException(string.Format("Specified '{0}' resource is not visible", resourceName));
				}

				using (StreamReader sr = new StreamReader(stream))
				{
					// The reader now owns the stream and disposes it, so clearing the variable
					// keeps the finally block from disposing it a second time. If the StreamReader
					// constructor throws, the finally block still disposes the stream.
					stream = null;
					return sr.ReadToEnd();
				}
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}
		}
	}
}
