using System;
using System.Reflection;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
	/// <summary>
	///<para> Command-line switch that supports integer values.</para>
	/// </summary>
	public class CliIntegerSwitch : CliSwitch
	{
		/// <summary>
		/// Without an argument the default is 0.
		/// </summary>
		public CliIntegerSwitch(string shortName, string fullName, string description)
			: this(shortName, fullName, description, 0)
		{
		}

		public CliIntegerSwitch(string shortName, string fullName, string description, int defaultValue)
			: base(shortName, fullName, description)
		{
			m_integerValue = defaultValue;
		}

		internal CliIntegerSwitch(CliSwitchAttribute csa, PropertyInfo propertyInfo, object affectedInstance) : base(csa, propertyInfo, affectedInstance)
		{
		}

		protected int m_integerValue;

		/// <summary>
		///<para> Returns current value of this command-line argument in system integer type.</para>
		/// </summary>
		/// <value>
		///<para> Current value in system integer type.</para>
		/// </value>
		public int IntegerValue
		{
			get { return m_integerValue; }
		}

		/// <summary>
		///<para> Returns current value of this command-line argument.</para>
		/// </summary>
		/// <value>
		///<para> Current value.</para>
		/// </value>
		public override object Value
		{
			get { return m_integerValue; }
		}

		protected override void OnSetValue(string text)
		{
			try
			{
				m_integerValue = Int32.Parse(text);
			}
			catch (Exception ex)
			{
				string message = String.Format(CliStrings.IcorrectSwitchFormatFmt, m_shortName, r_fullName);
				throw new CliException(ErrorCodes.InvalidSwitch, message, ex);
			}
		}
	}
}
