/*
 * Holds a name, a type name and a value, with setters internal to this assembly.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data
{
    public class BaseProperty
    {
        public string Name { get; internal set; }
        public string Type { get; internal set; }
        public object Value { get; internal set; }

        /// <summary>
        /// Renders as Name=Value (Type): for Name "Port", Value 443 and Type "Int32" it gives
        /// Port=443 (Int32), and a null Value prints as nothing between = and the space.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}={1} ({2})", this.Name, this.Value, this.Type);
        }
    }
}
