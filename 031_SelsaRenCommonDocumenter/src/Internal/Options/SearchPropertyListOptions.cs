/*
 * Turns a search property list options node into three on/off flags. Each flag is set from a child
 * whose id attribute names it and whose val attribute holds its state.
 */
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    internal class SearchPropertyListOptions : PermissionPropertiesOptions
    {
        #region Search Property List Options' members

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
        /// Imports search property list options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                // Every child needs an id attribute. A text or comment child has no attribute
                // collection, so this line throws NullReferenceException for it.
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // A child without val is skipped, so its flag keeps its previous value, which is
                // false if it was never set.
                if (value != null)
                {
                    switch (id)
                    {
                        case "SearchPropertyListProperties":
                            // Only the integer 1 means on: "1" gives true, while "0" or "2" give
                            // false. Non-numeric text throws FormatException, and the invariant
                            // culture keeps the parse independent of the machine locale.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SearchPropertyListPermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SearchPropertyListExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
