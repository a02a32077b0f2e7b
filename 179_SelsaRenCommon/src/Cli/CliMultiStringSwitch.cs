using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
	/// <summary>
	///<para> Command-line switch that supports string values.</para>
	/// </summary>
	public class CliMultiStringSwitch : CliSwitch
	{
		private StringCollection m_values;

		public CliMultiStringSwitch(string shortName, string fullName, string description)
			: base(shortName, fullName, description)
		{
		}

		internal CliMultiStringSwitch(CliSwitchAttribute csa, PropertyInfo pi, object obj) : base(csa, pi, obj)
		{
		}

		/// <summary>
		///<para> Property that allows for optional multiple values for string switch.</para>
		/// </summary>
		/// <value>
		///<para> True, if multiple string values are allowed and Cli argument can be defined multiple times in command-line.</para>
		/// </value>
		public override bool IsMultipleValue
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		///<para> Returns all successfully applied string values in an array.</para>
		/// </summary>
		/// <value>
		///<para> String values array.</para>
		/// </value>
		public string[] StringArray
		{
			get { return (string[]) Value; }
		}

		/// <summary>
		///<para> Returns current value of this command-line argument.</para>
		/// </summary>
		/// <value>
		///<para> Current value.</para>
		/// </value>
		public override object Value
		{
			get
			{
				if (m_values == null)
				{
					// When nothing has been applied, a new empty array is returned, never null.
					return (new string[]{});
				}
				
				// Returns a copy, so callers cannot change the stored values.
				var result = new string[m_values.Count];
				m_values.CopyTo(result, 0);

				return result;
			}
		}

		public override void ParsedOptionToString(TextWriter writer)
		{
			if (m_values != null)
			{
				foreach (var item in m_values)
				{
					writer.WriteLine("{0}: {1}", FullName, item);
				}
			}
		}

		protected override void OnSetValue(string text)
		{
			// Empty values always fail with code 5; this switch has no option to allow them.
			if (String.IsNullOrEmpty(text))
			{
				var message = string.Format(CliStrings.MissingArgument, r_fullName, ProductInfo.Instance.ProductName);
				throw new CliException(ErrorCodes.MissingArgument, message);
			}

			if (m_values == null)
				m_values = new StringCollection();

			m_values.Add(text);
		}
	}
}
