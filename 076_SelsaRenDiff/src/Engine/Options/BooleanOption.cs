namespace SelsaRen.Diff.Engine.Options
{
    using System;

    /// <summary>
    /// Summary description for BooleanOption.
    /// </summary>
    public class BooleanOption : Option
    {
        /// <summary>
        /// Basic constructor of the boolean option
        /// </summary>
        /// <param name="aName">Name for the boolean option</param>
        /// <param name="aDefault">Default value of the boolean
        /// option must be passed</param>
        internal BooleanOption(string aName, Boolean aDefault) : base(aName, aDefault?"1":"0")
        {
        }

        /// <summary>
        /// Value is an attribute, used only for serialization.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool Value
        {
            get
            {
                // This hides Option.Value. Through an Option reference the string form ("1"/"0")
                // is returned instead of this bool.
                return currentValue == "1";
            }
            set
            {
                currentValue = value?"1":"0";
            }
        }

        /// <summary>
        /// Converts the BooleanOption into a System.Boolean value
        /// </summary>
        /// <param name="option">Boolean option</param>
        /// <returns>Implicit boolean representation of the boolean option</returns>
        public static implicit operator bool (BooleanOption option)
        {
            // A null option throws NullReferenceException.
            return option.Value;
        }
    }
}
