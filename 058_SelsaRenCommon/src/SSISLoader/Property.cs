using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// A named, typed property value of an element or package.
    /// </summary>
    [Serializable]
    public class Property
    {
        public Property(string name, TypeCode type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }

        public TypeCode Type { get; set; }

        public object Value { get; set; }
    }
}
