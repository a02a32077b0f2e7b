/*
 * Extends the integer switch so the text Default or None, or the short forms d and n, in any
 * letter case, sets the value to DefaultValue or NoneValue and raises the matching applied flag.
 * Any other text goes to the base parser. Help lists both keywords with their short forms and
 * descriptions.
 */
using System;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
	public class CliIntegerSwitchEx : CliIntegerSwitch
	{
		private const string DEFAULT = "Default";
		private const string NONE = "None";
		private const string SHORT_DEFAULT = "d";
		private const string SHORT_NONE = "n";

		private string m_defaultValueDescription = CliStrings.DefaultValueDescription;
		private string m_noneValueDescription = CliStrings.NoneValueDescription;

		public int NoneValue { get; set; } = -1;

		public CliIntegerSwitchEx(string shortName, string fullName, string description)
			: base(shortName, fullName, description)
		{
		}

		public CliIntegerSwitchEx(string shortName, string fullName, string description, int defaultValue)
			: base(shortName, fullName, description, defaultValue)
		{
			// OnSetValue uses this copy for the Default keyword; with the three-argument
			// constructor it stays 0.
			DefaultValue = defaultValue;
		}

		public int DefaultValue { get; set; }

		public string DefaultValueDescription
		{
			set { m_defaultValueDescription = value; }
		}

		public bool IsDefaultApplied { get; private set; }

		public bool IsNoneApplied { get; private set; }

		public string NoneValueDescription
		{
			set { m_noneValueDescription = value; }
		}

		protected override string[] GetHelpForArguments()
		{
			return new[] {
				String.Format("{0} [{2}] - {1}", DEFAULT, m_defaultValueDescription, SHORT_DEFAULT), 
				String.Format("{0} [{2}] - {1}", NONE, m_noneValueDescription, SHORT_NONE) 
			};
		}

		protected override void OnSetValue(string text)
		{
			// The comparison ignores case, so "DEFAULT" or "D" matches. The value is written
			// directly, skipping base parsing.
			if (String.Compare(DEFAULT, text, true) == 0 || String.Compare(SHORT_DEFAULT, text, true) == 0)
			{
				IsDefaultApplied = true;
				m_integerValue = DefaultValue;
			}
			else if (String.Compare(NONE, text, true) == 0 || String.Compare(SHORT_NONE, text, true) == 0)
			{
				IsNoneApplied = true;
				m_integerValue = NoneValue;
			}
			else
			{
				base.OnSetValue(text);
			}
		}
	}
}
