/*
 * Reads schema settings from an options node into four flags: Objects and ExtendedProperties
 * declared here, and Properties and Permissions inherited. Each child chooses its flag through its
 * id attribute and sets it through an integer val, where 1 means true.
 */
using System.Globalization;
using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class SchemaOptions : PermissionPropertiesOptions
    {
        /// <summary>
        /// Show extended properties
        /// </summary>
        public bool ExtendedProperties { get; private set; }

        /// <summary>
        /// Show objects
        /// </summary>
        public bool Objects { get; private set; }

        /// <summary>
        /// Initializes object from XML
        /// </summary>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Children are read in document order, so a later duplicate id overrides an earlier
            // one. Ids other than the four below are ignored.
            foreach (XmlNode xnProp in optionNode.ChildNodes)
            {
                string xmlName = xnProp.Attributes["id"].Value;
                XmlAttribute xa = xnProp.Attributes["val"];
                // Without a val attribute the child is skipped, so the flag keeps its previous
                // value.
                string xmlVal = xa == null ? null : xa.Value;

                if (xmlVal != null)
                {
                    switch (xmlName)
                    {
                        case "SchemaProperties":
                            this.Properties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "SchemaPermissions":
                            this.Permissions = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "SchemaObjects":
                            // For example, SchemaObjects val "1" sets Objects true, and val "0"
                            // sets it false.
                            this.Objects = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "SchemaExtendedProperties":
                            this.ExtendedProperties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                    }
                }
            }
        }
    }
}
