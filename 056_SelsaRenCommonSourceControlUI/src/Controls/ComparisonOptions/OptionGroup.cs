// The option and option-group classes the comparison options and their groups derive from.
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    public class Option
    {
        private readonly string m_defaultValue;
        protected string currentValue;

        public Option(string name, string defaultValue)
        {
            Name = name;
            m_defaultValue = defaultValue;
            currentValue = defaultValue;
        }

        public string Name { get; private set; }

        public string Value
        {
            get { return currentValue; }
            set { currentValue = value ?? string.Empty; }
        }

        public string AsString
        {
            get { return currentValue; }
            set { Value = value; }
        }

        public bool AsBoolean
        {
            get
            {
                bool result;
                return bool.TryParse(currentValue, out result) && result;
            }
            set { currentValue = value.ToString(); }
        }

        public int AsInteger
        {
            get
            {
                int result;
                return int.TryParse(currentValue, out result) ? result : 0;
            }
            set { currentValue = value.ToString(); }
        }

        public void Reset()
        {
            currentValue = m_defaultValue;
        }
    }

    public class BooleanOption : Option
    {
        public BooleanOption(string name, bool defaultValue) : base(name, defaultValue.ToString())
        {
        }

        public new bool Value
        {
            get { return AsBoolean; }
            set { AsBoolean = value; }
        }
    }

    public class IntegerOption : Option
    {
        public IntegerOption(string name, int defaultValue) : base(name, defaultValue.ToString())
        {
        }

        public new int Value
        {
            get { return AsInteger; }
            set { AsInteger = value; }
        }
    }

    public class OptionGroup
    {
        private readonly Hashtable m_options = new Hashtable(StringComparer.OrdinalIgnoreCase);
        private readonly ArrayList m_order = new ArrayList();

        protected BooleanOption CreateBooleanOption(string name, bool defaultValue)
        {
            return (BooleanOption)Add(new BooleanOption(name, defaultValue));
        }

        protected IntegerOption CreateIntegerOption(string name, int defaultValue)
        {
            return (IntegerOption)Add(new IntegerOption(name, defaultValue));
        }

        protected Option CreateStringOption(string name, string defaultValue)
        {
            return Add(new Option(name, defaultValue));
        }

        private Option Add(Option option)
        {
            m_options[option.Name] = option;
            m_order.Add(option);
            return option;
        }

        public bool OptionExists(string optionName)
        {
            return optionName != null && m_options.ContainsKey(optionName);
        }

        public Option GetOption(string optionName)
        {
            return (Option)m_options[optionName];
        }

        public bool GetOptionAsBoolean(string optionName)
        {
            return GetOption(optionName).AsBoolean;
        }

        public void SetDefaults()
        {
            foreach (Option option in m_order)
            {
                option.Reset();
            }
        }

        /// <summary>
        /// One &lt;Option Name=".." Value=".." /&gt; element per option; the setter takes a document
        /// holding the elements of any number of groups and reads the ones this group knows.
        /// </summary>
        public string AsXml
        {
            get
            {
                StringBuilder result = new StringBuilder();
                XmlDocument doc = new XmlDocument();
                foreach (Option option in m_order)
                {
                    XmlElement element = doc.CreateElement("Option");
                    element.SetAttribute("Name", option.Name);
                    element.SetAttribute("Value", option.Value);
                    result.Append(element.OuterXml).Append("\r\n");
                }
                return result.ToString();
            }
            set
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                foreach (XmlElement element in doc.GetElementsByTagName("Option"))
                {
                    Option option = GetOption(element.GetAttribute("Name"));
                    if (option != null)
                    {
                        option.Value = element.GetAttribute("Value");
                    }
                }
            }
        }
    }
}
