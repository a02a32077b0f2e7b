/*
 * Sets three display flags from the child nodes of an options node, one flag per recognised id,
 * and skips any other id.
 */
using System.Globalization;
using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class DefaultOptions : PropertiesOptions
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
            // Later children override earlier ones with the same id. Ids are matched by exact,
            // case-sensitive comparison, so "defaultcolumns" would be ignored.
            foreach (XmlNode xnProp in optionNode.ChildNodes)
            {
                string xmlName = xnProp.Attributes["id"].Value;
                XmlAttribute xa = xnProp.Attributes["val"];
                string xmlVal = xa == null ? null : xa.Value;

                if (xmlVal != null)
                {
                    switch (xmlName)
                    {
                        case "DefaultProperties":
                            // The flag is true only for an integer value of 1. A value too large
                            // for int, such as "9999999999", throws OverflowException and stops
                            // the loop.
                            this.Properties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "DefaultColumns":
                            this.Columns = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "DefaultExtendedProperties":
                            this.ExtendedProperties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                    }
                }
            }
        }
    }
}
