/*
 * Loads six function display flags from an options node: four declared here, plus Properties and
 * Permissions inherited. Each child's id picks the flag, and its val, parsed as an integer, sets
 * the flag true only when it equals 1.
 */
using System.Globalization;
using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class FunctionOptions : PermissionPropertiesOptions
    {
        /// <summary>
        /// Show extended properties
        /// </summary>
        public bool ExtendedProperties { get; private set; }

        /// <summary>
        /// Show options
        /// </summary>
        public bool OptionsSection { get; private set; }

        /// <summary>
        /// Show parameters
        /// </summary>
        public bool Parameters { get; private set; }

        /// <summary>
        /// Show recordset
        /// </summary>
        public bool Recordset { get; private set; }

        /// <summary>
        /// Initializes object from XML
        /// </summary>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Children are processed in order with no reset beforehand. Calling this twice on the
            // same object keeps any flag the second node does not mention.
            foreach (XmlNode xnProp in optionNode.ChildNodes)
            {
                string xmlName = xnProp.Attributes["id"].Value;
                XmlAttribute xa = xnProp.Attributes["val"];
                // A missing val attribute skips the child before parsing. An empty val string is
                // not skipped, and it makes int.Parse throw FormatException.
                string xmlVal = xa == null ? null : xa.Value;

                if (xmlVal != null)
                {
                    switch (xmlName)
                    {
                        case "FunctionProperties":
                            this.Properties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "FunctionOptions":
                            this.OptionsSection = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "FunctionParameters":
                            this.Parameters = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "FunctionPermissions":
                            this.Permissions = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "FunctionRecordset":
                            // For example, a node with FunctionRecordset val "1" and
                            // FunctionParameters val "0" leaves Recordset true and Parameters
                            // false. The other four flags stay as they were.
                            this.Recordset = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "FunctionExtendedProperties":
                            this.ExtendedProperties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                    }
                }
            }
        }
    }
}
