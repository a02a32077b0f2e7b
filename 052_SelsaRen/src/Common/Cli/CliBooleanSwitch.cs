using System;
using System.Reflection;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Command-line switch that is on when it is given and off otherwise; a value (true/1 or false/0) may be given.
    /// </summary>
    public class CliBooleanSwitch : CliSwitch
    {
        private bool m_booleanValue;

        public CliBooleanSwitch(string shortName, string fullName, string description)
            : this(shortName, fullName, description, false)
        {
        }

        public CliBooleanSwitch(string shortName, string fullName, string description, bool defaultValue)
            : base(shortName, fullName, description)
        {
            m_booleanValue = defaultValue;
        }

        internal CliBooleanSwitch(CliSwitchAttribute csa, PropertyInfo propertyInfo, object affectedInstance)
            : base(csa, propertyInfo, affectedInstance)
        {
        }

        public override bool HasArguments => false;

        public override object Value => m_booleanValue;

        protected override void OnSetValue(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                m_booleanValue = true;
                return;
            }

            bool value = text == "1";
            if (!value && text != "0" && !bool.TryParse(text, out value))
            {
                string message = string.Format(CliStrings.IcorrectSwitchFormatFmt, ShortName, FullName);
                throw new CliException(ErrorCodes.InvalidSwitch, message);
            }
            m_booleanValue = value;
        }
    }
}
