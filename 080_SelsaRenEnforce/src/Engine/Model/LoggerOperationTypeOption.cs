/*
 * Presents an OptionBase value as a LoggerOperationType: each accessor unboxes the stored object,
 * so a value of another type, or a null, throws on read.
 */
using SelsaRen.Enforce.ScriptingHost;
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    public class LoggerOperationTypeOption : OptionBase
    {
        internal LoggerOperationTypeOption() { }
        internal LoggerOperationTypeOption(LoggerOperationType aDefaultValue)
            : base(aDefaultValue) { }

        public LoggerOperationType ConfigValue
        {
            get { return (LoggerOperationType)(configValue); }
            set
            {
                // Writing the saved value resets the running value too. When XML deserialization
                // sets this property, the UI copy starts equal to the loaded value.
                configValue = value;
                runningValue = value;
            }
        }

        /// <summary>
        /// Default and running values are left out of the XML, so they are rebuilt at run time.
        /// </summary>
        [XmlIgnore]
        public LoggerOperationType DefaultValue
        {
            get { return (LoggerOperationType)(defaultValue); }
            set { defaultValue = value; }
        }

        [XmlIgnore]
        public LoggerOperationType RunningValue
        {
            get { return (LoggerOperationType)(runningValue); }
            set { runningValue = value; }
        }
    }
}
