/*
 * Sets the service section's properties, permissions and extended-properties flags from the id/val
 * children of an XML options node.
 */
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Each flag stays false until ImportFromXml reads a matching child whose val parses to 1.
    /// </summary>
    internal class ServiceOptions : PermissionPropertiesOptions
    {
        #region Service options' properties

        /// <summary>
        /// Gets a value indicating whether extended property is on
        /// </summary>
        public bool ExtendedProperties
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Imports service options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                // Assumes every child is an element with an id. Otherwise this line throws
                // NullReferenceException and the remaining children are not read.
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                if (value != null)
                {
                    // Matching is exact and case-sensitive. An unknown id is skipped, and if an id
                    // appears twice, the last child's value stays.
                    switch (id)
                    {
                        case "ServiceProperties":
                            // val="1" gives true and val="0" gives false. Text such as "yes"
                            // throws FormatException.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ServicePermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ServiceExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
