/*
 * Name and value of one XML attribute, used in AxXmlNode patterns; the parameterless form sets
 * both to empty strings.
 */
using System;

namespace SelsaRen.Common.Formatting.Helpers
{
    public class AxXmlAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public AxXmlAttribute()
        {
            this.Name = String.Empty;
            this.Value = String.Empty;
        }

        public AxXmlAttribute(string Name, string Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
    }
}
