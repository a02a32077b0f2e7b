using System;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Contains some constants for writing XML files in a readable way
    /// </summary>
    public static class ReadableXml
    {
        /// <summary>
        /// To be used in Xml files instead of &lt;=
        /// </summary>
        public const string LessThanOrEqualTo = "≤";

        /// <summary>
        /// To be used in Xml files instead of >=
        /// </summary>
        public const string GreaterThanOrEqualTo = "≥";

        /// <summary>
        /// To be used in Xml files instead of &lt;
        /// </summary>
        public const char Precedes = '≺';

        /// <summary>
        /// To be used in Xml files instead of >
        /// </summary>
        public const char Succeeds = '≻';

        /// <summary>
        /// Converts the Xml string into a regular string by replacing all constants with the values they represent
        /// </summary>
        /// <param name="xmlString">The string to be looked for the constants</param>
        /// <returns>Modified string</returns>
        public static string ToPlainText(string xmlString)
        {
            // Lets comparison operators be written in XML without escaping "<" and ">"; for
            // example "a ≥ 5" becomes "a >= 5". A null input throws.
            return xmlString.Replace(LessThanOrEqualTo, "<=").Replace(GreaterThanOrEqualTo, ">=").Replace(Precedes, '<').Replace(Succeeds, '>');
        }
    }
}
