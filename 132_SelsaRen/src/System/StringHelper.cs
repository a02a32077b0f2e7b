using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace System
{
    /// <summary> 
	/// Class StringHelper.
	/// </summary>
	public static class StringHelper
	{
		#region Native method - CommandLineToArgvW

		/// <summary>
		/// Commands the line to argv w.
		/// </summary>
		/// <param name="lpCmdLine">The lp command line.</param>
		/// <param name="pNumArgs">The p num arguments.</param>
		/// <returns>IntPtr.</returns>
		[DllImport("shell32.dll", SetLastError = true)]
		static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

		#endregion Native method - CommandLineToArgvW

		/// <summary>
		/// Get string representation of xml document from memory stream
		/// </summary>
		/// <param name="xmlDoc">The XML document.</param>
		/// <returns>System.String.</returns>
		public static string AsString(this XmlDocument xmlDoc)
		{
			// The XmlTextWriter is never flushed or closed; the result relies on WriteTo leaving
			// its text in the StringWriter.
			var stringWriter = new StringWriter();
			var xmlTextWriter = new XmlTextWriter(stringWriter);
			xmlDoc.WriteTo(xmlTextWriter);
			return stringWriter.ToString();
		}
		/// <summary>
		/// Splits the given command line into String array.
		/// </summary>
		/// <param name="commandLine">Commandline</param>
		/// <returns>String array containing the arguments in commandline.</returns>
		public static string[] CommandLineToArgs(string commandLine)
		{
			int argc;
			// Splits by the Windows shell's rules, so quoting and backslash handling follow
			// CommandLineToArgvW. An empty string yields the running program's path as the single
			// argument.
			var argv = CommandLineToArgvW(commandLine, out argc);
			// A zero pointer means the call failed. Win32Exception with no arguments picks up the
			// last Win32 error, which SetLastError = true preserves.
			if (argv == IntPtr.Zero)
				throw new System.ComponentModel.Win32Exception();
			try
			{
				var args = new string[argc];
				for (var i = 0; i < args.Length; i++)
				{
					// argv is an array of native pointers, so each entry sits at i * IntPtr.Size,
					// which is 4 or 8 bytes depending on the process bitness.
					var p = Marshal.ReadIntPtr(argv, i * IntPtr.Size);
					args[i] = Marshal.PtrToStringUni(p);
				}
				return args;
			}
			finally
			{
				// Runs even when copying an argument throws, so the native block is released
				// exactly once.
				Marshal.FreeHGlobal(argv);
			}
		}
		/// <summary>
		/// Get friendly name from associated resource if exists
		/// </summary>
		/// <param name="value">Value for which friendly name is searched</param>
		/// <param name="resourceManager">Resource manage containing resource for value</param>
		public static string GetFriendlyName(string value, ResourceManager resourceManager)
		{
			string result = resourceManager.GetString(value);

			// A missing resource key falls back to the raw value, so callers always get text back.
			if (result == null)
				return value;

			return result;
		}

		/// <summary>
		/// Get friendly name from associated resource if exists
		/// </summary>
		/// <typeparam name="EnumType">Type of enum</typeparam>
		/// <param name="value">Integer value for enum</param>
		/// <param name="resourceManager">Resource manager containing resource for value</param>
		public static string GetFriendlyName<EnumType>(int value, ResourceManager resourceManager)
		{
			return GetFriendlyName(value, typeof(EnumType), resourceManager);
		}

		/// <summary>
		/// Get friendly name from associated resource if exists
		/// </summary>
		/// <param name="value">Integer value for enum</param>
		/// <param name="enumType">Type of enum</param>
		/// <param name="resourceManager">Resource manager containing resource for value</param>
		public static string GetFriendlyName(int value, Type enumType, ResourceManager resourceManager)
		{
			// Enum.Parse throws when enumType is not an enum. An undefined number still parses and
			// keeps its digits as the name, e.g. 42 gives "42".
			Object enumName = Enum.Parse(enumType, value.ToString());

			string result = resourceManager.GetString(enumName.ToString());

			// Without a resource, the enum member name is shown as is.
			if (result == null)
				return enumName.ToString();
			
			return result;
		}

		/// <summary>
		/// Determines whether this instance has length.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns><c>true</c> if the specified value has length; otherwise, <c>false</c>.</returns>
		public static bool HasLength(this string value)
		{
			// Whitespace-only strings count as having no length, so "  " gives false.
			return !value.IsNullOrWhiteSpace();
		}

		/// <summary>
		/// Determines whether this string is null or empty or whether it consists only of white-space characters.
		/// </summary>
		/// <param name="value">The string value.</param>
		/// <returns>
		///   <c>true</c> if the specified string is null or empty; otherwise, <c>false</c>
		/// </returns>
		public static bool IsNullOrWhiteSpace(this string value)
		{
			// Trim allocates a new string; the result matches string.IsNullOrWhiteSpace.
			if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
			{
				return true;
			}
			return false;
		}

	}
}
