using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Holds the user report switches: objects, roles and extended properties on top of the base
    /// Properties and Permissions.
    /// </summary>
    internal class UserOptions : PermissionPropertiesOptions
    {
        #region User options' properties

        /// <summary>
        /// Gets a value indicating whether extended property is on
        /// </summary>
        public bool ExtendedProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether objects are on
        /// </summary>
        public bool Objects
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether user roles are on
        /// </summary>
        public bool Roles
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Imports user options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Each child must be an element carrying "id". Other nodes, or a missing "id", make
            // this throw.
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // A missing "val" keeps the current value. Unrecognised ids are skipped, and the
                // last repeat of an id wins.
                if (value != null)
                {
                    switch (id)
                    {
                        case "UserProperties":
                            // True only when the value parses to 1; "0" or any other integer gives
                            // false, and non-numeric text throws.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "UserObjects":
                            Objects = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "UserPermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "UserRoles":
                            Roles = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "UserExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
