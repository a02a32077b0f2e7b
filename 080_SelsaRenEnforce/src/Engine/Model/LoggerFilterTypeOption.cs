/*
 * Presents an OptionBase value as a LoggerFilterType, so the saved, default and running values
 * read back as that enum while the base class stores them as objects.
 */
using SelsaRen.Enforce.ScriptingHost;
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    public class LoggerFilterTypeOption : OptionBase
    {
        internal LoggerFilterTypeOption() { }
        internal LoggerFilterTypeOption(LoggerFilterType aDefaultValue)
            : base(aDefaultValue) { }

        public LoggerFilterType ConfigValue
        {
            get { return (LoggerFilterType)(configValue); }
            set
            {
                // Setting the saved value also sets the running value, so after loading or
                // assigning, IsDirty is false until the running value is edited.
                configValue = value;
                runningValue = value;
            }
        }

        /// <summary>
        /// Only ConfigValue is written to XML.
        /// </summary>
        [XmlIgnore]
        public LoggerFilterType DefaultValue
        {
            get { return (LoggerFilterType)(defaultValue); }
            set { defaultValue = value; }
        }

        [XmlIgnore]
        public LoggerFilterType RunningValue
        {
            get { return (LoggerFilterType)(runningValue); }
            set { runningValue = value; }
        }
    }
}
