/*
 * Fills the route Properties, Permissions and ExtendedProperties flags from an options node whose
 * children each give an id and an integer val.
 */
using System.Globalization;
using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class RouteOptions : PermissionPropertiesOptions
    {
        /// <summary>
        /// Show extended properties
        /// </summary>
        public bool ExtendedProperties { get; private set; }

        /// <summary>
        /// Initializes object from XML
        /// </summary>
        public void ImportFromXml(XmlNode optionNode)
        {
            // The switch compares ids case-sensitively and has no default branch, so unrecognised
            // children are skipped quietly. Children lacking val are skipped too.
            foreach (XmlNode xnProp in optionNode.ChildNodes)
            {
                string xmlName = xnProp.Attributes["id"].Value;
                XmlAttribute xa = xnProp.Attributes["val"];
                string xmlVal = xa == null ? null : xa.Value;

                if (xmlVal != null)
                {
                    switch (xmlName)
                    {
                        case "RouteProperties":
                            // The flag is true exactly when val parses to 1. A malformed val
                            // throws and leaves the flags set by earlier children in place.
                            this.Properties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "RoutePermissions":
                            this.Permissions = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                        case "RouteExtendedProperties":
                            this.ExtendedProperties = int.Parse(xmlVal, NumberFormatInfo.InvariantInfo) == 1 ? true : false;
                            break;
                    }
                }
            }
        }
    }
}
