using System;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Summary description for IntegerOption.
    /// </summary>
    internal class IntegerOption : Option
    {
        /// <summary>
        /// Basic constructor of the integer option
        /// </summary>
        /// <param name="aName">Name for the integer option</param>
        /// <param name="aDefault">Default value of the integer option must be passed</param>
        internal IntegerOption(string aName, int aDefault) : base(aName, aDefault.ToString())
        {
        }

        /// <summary>
        /// Value is an attribute, used only for serialization.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int Value
        {
            get
            {
                try
                {
                    // Text that is not a valid Int32 reads as 0. For example, "x" stored through
                    // SetOption(string, string) reads as 0.
                    return Int32.Parse(currentValue);
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                // This hides Option.Value. Through an Option reference the stored text is returned
                // instead of this int.
                currentValue = value.ToString();
            }
        }
        
        /// <summary>
        /// Converts the IntegerOption into a System.Int32 value
        /// </summary>
        /// <param name="option">Integer option</param>
        /// <returns>Implicit integer representation of the integer option</returns>
        public static implicit operator int (IntegerOption option)
        {
            // A null option throws NullReferenceException.
            return option.Value;
        }
    }
}
