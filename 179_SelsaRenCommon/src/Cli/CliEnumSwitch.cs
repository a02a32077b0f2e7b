using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using SelsaRen.Common.Properties;


// ReSharper disable InconsistentNaming

namespace SelsaRen.Common.Cli
{
	/// <summary>
	///<para> CliEnumSwitch is the class used to manipulate input command-line arguments which represent enum forms.</para>
	/// </summary>
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class CliEnumSwitch : CliSwitch
	{
		private readonly Type r_enumType;
		private object m_currentValue;

		private readonly ArrayList r_appliedValues = new ArrayList();
		/// <summary>
		/// Aliases match without regard to case and map to the enum field values.
		/// </summary>
		private readonly Hashtable r_htAliases = new Hashtable(StringComparer.InvariantCultureIgnoreCase);

        public CliEnumSwitch(string shortName, string fullName, string description, Type type, object defaultValue)
			: base(shortName, fullName, description)
		{
			if (!type.IsEnum)
				throw new ArgumentException(String.Format("Type {0} is not Enum type", type));

			r_enumType = type;
			if (defaultValue != null)
				m_currentValue = Enum.Parse(r_enumType, defaultValue.ToString());

			FillAliasesTable();
		}

		internal CliEnumSwitch(CliSwitchAttribute csa, PropertyInfo propertyInfo, object affectedInstance)
			: base(csa, propertyInfo, affectedInstance)
		{
			if (!propertyInfo.PropertyType.IsEnum)
				throw new ArgumentException(String.Format("Type {0} is not Enum type", propertyInfo.PropertyType));

			// This constructor sets no default.
			r_enumType = propertyInfo.PropertyType;

			FillAliasesTable();
		}

		/// <summary>
		///<para> Returns all successfully applied enum values in an array.</para>
		/// </summary>
		/// <value>
		///<para> Enum values array.</para>
		/// </value>
		public Array AppliedValues
		{
			get
			{
				return r_appliedValues.ToArray(r_enumType);
			}
		}

		/// <summary>
		///<para> Property that allows for optional multiple values for this switch.</para>
		/// </summary>
		/// <value>
		///<para> True, if multiple values are allowed and false otherwise.</para>
		/// </value>
		public override bool IsMultipleValue
		{
			// Only [Flags] enums accept several values, which are OR-ed together.
			get { return IsFlags; }
		}

		/// <summary>
		///<para> Returns current value of this command-line switch in enum form.</para>
		/// </summary>
		/// <value>
		///<para> Current value in enum form .</para>
		/// </value>
		public override object Value
		{
			get { return m_currentValue; }
		}

		/// <summary>
		///<para> Method to check whether this switch is defined as Flags.</para>
		/// </summary>
		/// <value>
		///True, if** this switch is defined as Flags and false otherwise.
		/// </value>
		protected bool IsFlags
		{
			get { return r_enumType.IsDefined(typeof (FlagsAttribute), false); }
		}

		/// <summary>
		///<para> Method to check whether this switch is holding specified value.</para>
		/// </summary>
		/// <param name="val">Value to check.</param>
		/// <returns>
		/// True, if specified value matches current value and false otherwise.
		/// </returns>
		public bool HasValueOf(object val)
		{
			object enumVal = Enum.ToObject(r_enumType, val);
			if (IsFlags)
			{
				var currentLong = Convert.ToInt64(m_currentValue);
				var enumLong = Convert.ToInt64(enumVal);

				// A zero flag matches only when the current value is exactly zero; the bitmask
				// test would match anything.
				if (enumLong == 0)
					return enumLong == currentLong;

				return (enumLong == (enumLong & currentLong));
			}
			return enumVal.Equals(m_currentValue);
		}

		/// <summary>
		///<para> Method to check whether specified value is among the successfully applied values.</para>
		/// </summary>
		/// <param name="val">Value to check.</param>
		/// <returns>
		/// True, if specified value is applied value and false otherwise.
		/// </returns>
		public bool IsDefined(object val)
		{
			// Compares names, not numbers, so two enum members with the same value still differ
			// here.
			var valueName = Enum.GetName(r_enumType, val);
			foreach (var o in r_appliedValues)
			{
				if (String.Compare(valueName, o.ToString(), true) == 0)
					return true;
			}
			return false;
		}

		/// <summary>
		///<para> Method to write current value in string form.</para>
		/// </summary>
		/// <param name="writer">TextWriter object.</param>
		public override void ParsedOptionToString(TextWriter writer)
		{
			writer.WriteLine("{0}: {1}", FullName, Enum.Format(r_enumType, m_currentValue, "g"));
		}

		protected override string[] GetHelpForArguments()
		{
			var sc = new StringCollection();
			var helpLine = new StringBuilder();
			foreach (FieldInfo fi in r_enumType.GetFields())
			{
				// Enum types have one instance field that holds the value; only static fields are
				// members.
				if (!fi.IsStatic)
					continue;

				var description = String.Empty;
				string alias = null;
				foreach (Attribute attribute in fi.GetCustomAttributes(false))
				{
					if (attribute is CliDescriptionAttribute)
						description = ((CliDescriptionAttribute)attribute).Description;
					else if (attribute is CliAliasAttribute)
						alias = ((CliAliasAttribute)attribute).Alias;
				}

				helpLine.Length = 0;
				helpLine.Append(fi.Name);

				if (!string.IsNullOrEmpty(alias))
					helpLine.AppendFormat(" [{0}]", alias);

				if (!string.IsNullOrEmpty(description))
					helpLine.AppendFormat(" - {0}", description);

				sc.Add(helpLine.ToString());
			}

			if (IsFlags)
				sc.Add(CliStrings.ArgumentsCanBeCombined);
			else
				sc.Add(CliStrings.ArgumentsCanNotBeCombined);

			var result = new string[sc.Count];
			sc.CopyTo(result, 0);
			return result;
		}

		protected override void OnSetValue(string text)
		{
			try
			{
				//Try Alias Mechanism
				text = text.Trim();
				if (r_htAliases.ContainsKey(text))
				{
					text = r_htAliases[text].ToString();
				}

				// IsApplied is taken to be already set by an earlier value. For Flags, "Read" then
				// "Write" gives Read|Write; a first value replaces the default.
				if (IsFlags && IsApplied)
				{
					var orig = Convert.ToInt64(m_currentValue);
					object enumValue = Enum.Parse(r_enumType, text, true);
					r_appliedValues.Add(enumValue);
					var val = Convert.ToInt64(enumValue);
					// Parsing the number back through a string rebuilds a value of the enum type
					// from the combined bits.
					m_currentValue = Enum.Parse(r_enumType, (orig | val).ToString());
				}
				else
				{
					m_currentValue = Enum.Parse(r_enumType, text, true);
					r_appliedValues.Add(m_currentValue);
				}
			}
			catch (ArgumentException ex)
			{
				string message = String.Format(CliStrings.IcorrectSwitchFormatFmt, m_shortName, r_fullName);
				throw new CliException(ErrorCodes.InvalidSwitch, message, ex);
			}
		}

		private void FillAliasesTable()
		{
			//Fill Aliases for the target enum type
			foreach (FieldInfo fi in r_enumType.GetFields())
			{
				foreach (Attribute attribute in fi.GetCustomAttributes(false))
				{
					if (attribute is CliAliasAttribute)
					{
						var alias = ((CliAliasAttribute)attribute).Alias;
						// A duplicate alias is a fault in how the enum is declared, so it raises
						// ArgumentException rather than CliException.
						if (r_htAliases.ContainsKey(alias))
						{
							throw new ArgumentException(
								String.Format(
								"Alias '{0}' is duplicated in '{1}' and '{2}' fields of enum '{3}'.",
								alias, r_htAliases[alias], fi.Name, r_enumType));
						}

						r_htAliases.Add(alias, fi.GetValue(null));
					}
				}
			}
		}
	}
}
