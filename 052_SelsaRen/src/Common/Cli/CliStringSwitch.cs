using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// CLI String switch class
    /// </summary>
    public class CliStringSwitch : CliSwitch
    {
        private bool m_allowEmptyValues;
        /// <summary>
        /// Starts as empty. A default passed to a constructor can replace it, and that default can
        /// be null.
        /// </summary>
        protected string m_currentValue = string.Empty;
        /// <summary>
        /// Create new instance of CLI string switch.
        /// </summary>
        /// <param name="shortName">The Short Name.</param>
        /// <param name="fullName">The Full Name.</param>
        /// <param name="description">The Description.</param>
        /// <param name="defaultValue">The Default Value.</param>
        /// <param name="allowEmptyValues">The Allows Empty Values.</param>
        public CliStringSwitch(string shortName, string fullName, string description, string defaultValue, bool allowEmptyValues)
            : base(shortName, fullName, description)
        {
            m_currentValue = defaultValue;
            m_allowEmptyValues = allowEmptyValues;
        }

        /// <summary>
        /// Create new instance of CLI string switch.
        /// </summary>
        /// <param name="shortName">The Short Name.</param>
        /// <param name="fullName">The Full Name.</param>
        /// <param name="description">The Description.</param>
        /// <param name="defaultValue">The Default Value.</param>
        public CliStringSwitch(string shortName, string fullName , string description, string defaultValue) : base(shortName, fullName, description)
        {
            m_currentValue = defaultValue;
        }

        /// <summary>
        /// Create new instance of CLI string switch.
        /// </summary>
        /// <param name="shortName">The Short Name.</param>
        /// <param name="fullName">The Full Name.</param>
        /// <param name="description">The Description.</param>
        public CliStringSwitch(string shortName, string fullName, string description) : base(shortName, fullName, description)
        { }

        /// <summary>
        /// False unless it was set through the five-argument constructor or SetAllowEmptyValues.
        /// </summary>
        public override bool AllowEmptyValues => m_allowEmptyValues;

        /// <summary>
        /// Create new instance of CLI string switch using custom attribute reflection.
        /// </summary>
        /// <param name="csa">The CliSwitchAttribute instance.</param>
        /// <param name="pi">The PropertyInfo instance.</param>
        /// <param name="obj">The object instance.</param>
        internal CliStringSwitch(CliSwitchAttribute csa, PropertyInfo pi, object obj) : base(csa, pi, obj)
        { }

        public string StringValue => m_currentValue;

        public override object Value => m_currentValue;

        /// <summary>
        /// Telemetry records only that the switch was used; the value is always sent as an empty
        /// string.
        /// </summary>
        public override Dictionary<string, string> GetTelemetryData()
        {
            return new Dictionary<string, string>
                {
                    { FullName, "" }
                };
        }

        public void SetAllowEmptyValues(bool allow)
        {
            m_allowEmptyValues = allow;
        }

        protected override void OnSetValue(string text)
        {
            m_currentValue = text;
        }
    }

    /// <summary>
    /// String switch that also accepts the keywords Default/d and None/n, case-insensitively,
    /// mapped to configurable replacement values.
    /// </summary>
    public class CliStringSwitchEx : CliStringSwitch
    {
        private const string DEFAULT = "Default";
        private const string NONE = "None";

        private const string SHORT_DEFAULT = "d";
        private const string SHORT_NONE = "n";

        public string DefaultValue { get; set; } = DEFAULT;

        public string NoneValue { get; set; } = NONE;

        private string m_defaultValueDescription = CliStrings.DefaultValueDescription;
        private string m_noneValueDescription = CliStrings.NoneValueDescription;

        public CliStringSwitchEx(string shortName, string fullName , string description, string defaultValue) : base(shortName, fullName, description, defaultValue)
        {
            // The value given as the initial value is also what the "Default" keyword resolves to
            // later.
            DefaultValue = defaultValue;
        }

        public CliStringSwitchEx(string shortName, string fullName, string description) : base(shortName, fullName, description)
        { }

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
            // Help always lists the constant keyword names, even if DefaultValue or NoneValue were
            // changed.
            return new[] { 
                $"{DEFAULT} [{SHORT_DEFAULT}] - {m_defaultValueDescription}",
                $"{NONE} [{SHORT_NONE}] - {m_noneValueDescription}"
            };
        }

        protected override void OnSetValue(string text)
        {
            // Keywords are checked first, so a literal value of "d" or "n" can never be stored as
            // typed.
            if (string.Compare(DEFAULT, text, true) == 0 ||
                string.Compare(SHORT_DEFAULT, text, true) == 0)
            {
                // The flag stays set for the lifetime of the switch, so setting another value
                // afterwards does not clear it.
                IsDefaultApplied = true;
                m_currentValue = DefaultValue;
                return;
            }

            if (string.Compare(NONE, text, true) == 0 ||
                string.Compare(SHORT_NONE, text, true) == 0)
            {
                IsNoneApplied = true;
                m_currentValue = NoneValue;
                return;
            }

            base.OnSetValue(text);
        }
    }
}
