/*
 * Loads the XML schema collection flags from the id/val children of an options node. Only a val of
 * exactly the integer 1 switches a flag on, and ImportFromXml is where ExtendedProperties gets its
 * value.
 */
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    internal class XmlSchemaCollectionOptions : PermissionPropertiesOptions
    {
        #region Xml Schema Collection options' properties
      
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
        /// Imports xml schema collection options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                // Each child must be an element with an id. Without one, this line throws
                // NullReferenceException and the import stops.
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // Children lacking val are passed over, leaving their flag at its earlier value,
                // which is false by default.
                if (value != null)
                {
                    // The switch is case-sensitive, so the ids must begin with upper-case
                    // "XMLSchemaCollection". "XmlSchemaCollectionProperties" would not match and
                    // would be ignored.
                    switch (id)
                    {
                        case "XMLSchemaCollectionProperties":
                            // Invariant-culture parse: "1" gives true, "0" gives false, and "true"
                            // throws FormatException because it is not an integer.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "XMLSchemaCollectionPermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "XMLSchemaCollectionExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
