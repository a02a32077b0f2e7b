using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;
using System.Reflection;

namespace SelsaRen.Common.Cli
{
	/// <summary>
	///<para> Command-line switch that supports string values.</para>
	/// </summary>
	public class CliStringSwitch : CliSwitch
	{
		private bool m_allowEmptyValues;
		protected string m_currentValue = string.Empty;

		public CliStringSwitch(string shortName, string fullName, string description, string defaultValue, bool allowEmptyValues)
			: base(shortName, fullName, description)
		{
			// The default may be null, in which case StringValue is null until a value is set.
			m_currentValue = defaultValue;
			m_allowEmptyValues = allowEmptyValues;
		}

		public CliStringSwitch(string shortName, string fullName, string description, string defaultValue) : this(shortName, fullName, description, defaultValue, false)
		{
		}

		public CliStringSwitch(string shortName, string fullName, string description) : this(shortName, fullName, description, string.Empty)
		{
		}

		/// <summary>
		/// This constructor leaves empty values disallowed unless SetAllowEmptyValues is called.
		/// </summary>
		internal CliStringSwitch(CliSwitchAttribute csa, PropertyInfo pi, object obj) : base(csa, pi, obj)
		{
		}

		/// <summary>
		///<para> Returns current value of this command-line argument in string type.</para>
		/// </summary>
		/// <value>
		///<para> Current value in string type.</para>
		/// </value>
		public string StringValue
		{
			get { return m_currentValue;}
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
				return m_currentValue;
			}
		}

		public override bool AllowEmptyValues
		{
			get
			{
				return m_allowEmptyValues;
			}
		}

		public void SetAllowEmptyValues(bool allow)
		{
			m_allowEmptyValues = allow;
		}

		protected override void OnSetValue(string text)
		{
			if (!m_allowEmptyValues && text.Length == 0)
			{
				var message = string.Format(CliStrings.MissingArgument, r_fullName, ProductInfo.Instance.ProductName);
				throw new CliException(5, message);
			}
			m_currentValue = text;
		}
	}
}
