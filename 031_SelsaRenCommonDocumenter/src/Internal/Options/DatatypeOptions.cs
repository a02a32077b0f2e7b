/*
 * Loads the datatype section of a saved options document into three flags. Each child's id
 * attribute picks the flag and its val is parsed as an integer, where only exactly 1 means on.
 */
using System.Globalization;
using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class DatatypeOptions : PropertiesOptions
    {
        /// <summary>
        /// Show columns
        /// </summary>
        public bool Columns { get; private set; }

        /// <summary>
        /// Show extended properties
        /// </summary>
        public bool ExtendedProperties { get; private set; }

        /// <summary>
        /// Initializes object from XML
        /// </summary>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Children are taken in document order, so a repeated id ends with the last val. Ids
            // not listed below are ignored, and the comparison is case-sensitive.
            foreach (XmlNode xnProp in optionNode.ChildNodes)
            {
                string xmlName = xnProp.Attributes["id"].Value;
                XmlAttribute xa = xnProp.Attributes["val"];
                // A child with no val attribute is skipped, and its flag keeps the value it had,
                // which is false on a new object.
                string xmlVal = xa == null ? null : xa.Value;

                if (xmlVal != null)
                {
                    switch (xmlName)
                    {
                        case "DatatypeProperties":
                            this.Properties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "DatatypeColumns":
                            this.Columns = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "DatatypeExtendedProperties":
                            this.ExtendedProperties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                    }
                }
            }
        }
    }
}
