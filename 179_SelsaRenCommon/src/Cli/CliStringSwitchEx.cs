/*
 * String switch that also accepts the keywords Default/d and None/n, in any case. Each keyword
 * stores a configurable replacement value and records which keyword was used; any other text goes
 * through the normal string-switch checks.
 */
using SelsaRen.Common.Properties;
using System;

namespace SelsaRen.Common.Cli
{
	/// <summary>
	///<para> CliStringSwitch extension to support three arguments mainly useful for service.</para>
	/// </summary>
	public class CliStringSwitchEx : CliStringSwitch
	{
		#region Private constants

		private const string DEFAULT = "Default";
		private const string NONE = "None";

		private const string SHORT_DEFAULT = "d";
		private const string SHORT_NONE = "n";

		#endregion

		#region Private members

		private bool m_isDefaultValue;
		private bool m_isNoneValue;

		/// <summary>
		/// Stored when Default is given. The four-argument constructor sets it to the initial
		/// value; otherwise it is the literal "Default".
		/// </summary>
		private string m_defaultValue = DEFAULT;
		private string m_defaultValueDescription = CliStrings.DefaultValueDescription;

		/// <summary>
		/// Stored when None is given; it stays "None" unless NoneValue is set.
		/// </summary>
		private string m_noneValue = NONE;
		private string m_noneValueDescription = CliStrings.NoneValueDescription;

		#endregion

		#region Constructors

		public CliStringSwitchEx(string shortName, string fullName, string description, string defaultValue)
			: base(shortName, fullName, description, defaultValue)
		{
			m_defaultValue = defaultValue;
		}

		public CliStringSwitchEx(string shortName, string fullName, string description)
			: base(shortName, fullName, description)
		{
		}

		#endregion

		#region Public properties

		public string DefaultValue
		{
			get { return m_defaultValue; }
			set { m_defaultValue = value; }
		}

		public string DefaultValueDescription
		{
			set { m_defaultValueDescription = value; }
		}

		/// <summary>
		/// OnSetValue only ever sets these flags to true, so plain text applied later does not
		/// clear them and both can end up true.
		/// </summary>
		public bool IsDefaultApplied
		{
			get { return m_isDefaultValue; }
		}

		public bool IsNoneApplied
		{
			get { return m_isNoneValue; }
		}

		public string NoneValue
		{
			get { return m_noneValue; }
			set { m_noneValue = value; }
		}

		public string NoneValueDescription
		{
			set { m_noneValueDescription = value; }
		}

		#endregion

		#region Help methods override

		protected override string[] GetHelpForArguments()
		{
			// Help always shows the keyword names, never the replacement values; each line reads
			// like "Default [d] - description".
			return new string[] { String.Format("{0} [{2}] - {1}", DEFAULT, m_defaultValueDescription, SHORT_DEFAULT),
			                      String.Format("{0} [{2}] - {1}", NONE, m_noneValueDescription, SHORT_NONE)
			                    };
		}

		#endregion

		#region Setting value override

		protected override void OnSetValue(string text)
		{
			// Keywords are checked before the base call, so they skip the empty-value check; for
			// example, "DEFAULT" and "D" both match.
			if (String.Compare(DEFAULT, text, true) == 0 || String.Compare(SHORT_DEFAULT, text, true) == 0)
			{
				m_isDefaultValue = true;
				m_currentValue = m_defaultValue;
			}
			else if (String.Compare(NONE, text, true) == 0 || String.Compare(SHORT_NONE, text, true) == 0)
			{
				m_isNoneValue = true;
				m_currentValue = m_noneValue;
			}
			else
			{
				base.OnSetValue(text);
			}
		}

		#endregion
	}
}
