using System;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Xml;

namespace SelsaRen.Comply
{
	public static class StringHelper
	{
		#region Extensions

		/// <summary>
		/// Gets the resource friendly name.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="resourceManager">The resource manager.</param>
		/// <returns>The localized friendly name from the appropriate satellite assembly.</returns>
		public static string GetFriendlyName(string value, ResourceManager resourceManager)
		{
			var t = resourceManager.GetString(value);

			if (t == null)
			{
				return value;
			}
			return t;
		}

		/// <summary>
		/// Gets the resource friendly name.
		/// </summary>
		/// <typeparam name="EnumType">The type of the enum type with the translated UI text.</typeparam>
		/// <param name="value">The integer value of the enum.</param>
		/// <param name="resourceManager">The resource manager.</param>
		public static string GetFriendlyName<EnumType>(int value, ResourceManager resourceManager)
		{
			return GetFriendlyName(value, typeof(EnumType), resourceManager);
		}

		/// <summary>
		/// Gets the resource friendly name.
		/// </summary>
		/// <param name="value">The integer value of the enum.</param>
		/// <param name="enumType">The type of the enum type with the translated UI text.</param>
		/// <param name="resourceManager">The resource manager.</param>
		public static string GetFriendlyName(int value, Type enumType, ResourceManager resourceManager)
		{
			// An int that is not a defined member still parses, and its key is then the number as
			// text.
			var key = Enum.Parse(enumType, value.ToString());
			var t = resourceManager.GetString(key.ToString());

			if (t == null)
			{
				return key.ToString();
			}
			return t;
		}

		/// <summary>
		/// Gets the Well Formed XML Document as a formatted string.
		/// </summary>
		/// <param name="xmlDoc">The XmlDoc.</param>
		public static string AsString(this XmlDocument xmlDoc)
		{
			// XmlTextWriter is created without indentation, so the output is not reformatted.
			System.IO.TextWriter engine = new System.IO.StringWriter();
			XmlTextWriter myXmlTextWriter = new XmlTextWriter(engine);
			xmlDoc.WriteTo(myXmlTextWriter);
			string outputValue = engine.ToString();
			return outputValue;
		}

		[DllImport("shell32.dll", SetLastError = true)]
		private static extern IntPtr CommandLineToArgvW(
			[MarshalAs(UnmanagedType.LPWStr)]
			string lpCmdLine,
			out int pNumArgs);

		/// <summary>
		/// Adds six spaces as padding, useful on a Windows Forms object's text
		/// so it doesn't touch the edge of the control.
		/// </summary>
		/// <remarks>
		/// Using spaces because they're just wide enough to provide nice padding,
		/// tabs would be too big, and Windows Forms doesn't have a Padding property
		/// for most controls that have text, like labels and group boxes.
		/// </remarks>
		public static string IndentGui(this string someString)
		{
			// The padding is always six spaces at the front; trailing text is untouched.
			var padding = new string(' ', 6);
			return string.Format("{0}{1}", padding, someString);
		}

		/// <summary>
		/// Returns NOT <see cref="System.String.IsNullOrWhiteSpace"/>.
		/// </summary>
		/// <param name="value">The value to test when not null.</param>
		/// <returns>True when the value is not null nor white space; false otherwise.</returns>
		public static bool IsNotNullOrWhitespace(this string value)
		{
			return !value.IsNullOrWhiteSpace();
		}

		/// <summary>
		/// Returns <see cref="System.String.IsNullOrWhiteSpace"/>.
		/// </summary>
		/// <param name="value">The value to test when not null.</param>
		/// <returns>True when the value is null or white space; false otherwise.</returns>
		public static bool IsNullOrWhiteSpace(this string value)
		{
			// Works as an extension on a null reference because no instance member is called
			// before the null check.
			return (string.IsNullOrEmpty(value) || value.Trim().Length == 0);
		}

		#endregion

		public static string[] CommandLineToArgs(string commandLine)
		{
			// A zero pointer means the call failed, and Win32Exception reads the last error
			// because SetLastError is true.
			System.IntPtr argv = CommandLineToArgvW(commandLine, out int argc);
			if (argv == System.IntPtr.Zero)
				throw new System.ComponentModel.Win32Exception();
			try
			{
				var args = new string[argc];
				for (var i = 0; i < args.Length; i++)
				{
					// The result is an array of argc pointers to UTF-16 strings laid out in one
					// block, so it is read at pointer-size steps.
					var p = System.Runtime.InteropServices.Marshal.ReadIntPtr(argv, i * System.IntPtr.Size);
					args[i] = System.Runtime.InteropServices.Marshal.PtrToStringUni(p);
				}

				return args;
			}
			finally
			{
				// The block is freed even if reading fails; FreeHGlobal releases it as LocalFree
				// would.
				System.Runtime.InteropServices.Marshal.FreeHGlobal(argv);
			}
		}
	}
}
