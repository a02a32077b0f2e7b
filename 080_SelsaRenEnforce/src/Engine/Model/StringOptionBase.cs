using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// String option written as an XML attribute; ToString on the boxed values throws while they
    /// are still null.
    /// </summary>
    public class StringOptionBase : OptionBase
    {
        internal StringOptionBase() { }
        internal StringOptionBase(string aDefaultValue)
            : base(aDefaultValue) { }

        [XmlAttribute]
        public string ConfigValue
        {
            get
            {
                // A specific implementation of string classes would know
                //   what kind of data is in the obj:value and could optionally
                //   do some casting here, if required
                return configValue.ToString();
            }
            set
            {
                // The saved and working values change together, so deserializing the attribute
                // leaves the option clean.
                configValue = value;
                runningValue = value;
            }
        }

        [XmlIgnore]
        public string DefaultValue
        {
            get { return defaultValue.ToString(); }
            set { defaultValue = value; }
        }

        [XmlIgnore]
        public string RunningValue
        {
            get { return runningValue.ToString(); }
            set { runningValue = value; }
        }
    }
}
