using System;

namespace SelsaRen.SourceControlTool.Options.Design
{
    /// <summary>
    /// Settings value flag attribute.
    /// If a provided settings value flag is enumeration (with Flag attribute),
    /// accrding value list attribute will provide drop-down combo values.
    /// </summary>
    public class SettingsValueListAttribute : Attribute
    {
        private readonly string[] m_values;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="valueList">Comma separated values to be populated in a drop-down combo.</param>
		public SettingsValueListAttribute(string valueList)
        {
            // The split does not trim, so "a, b" gives "a" and " b"; an empty string still gives
            // one empty item.
            m_values = valueList.Split(',');
        }

		/// <summary>
		/// Splited values to be populated into drop-down combo.
		/// </summary>
		public string[] Values
		{ 
			get
			{
				return m_values;
			}//get
		}//Values 
	}//SettingsValueListAttribute
}//ns
