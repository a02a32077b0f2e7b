/*
 * Imports three symmetric key documentation flags from an XML options node. Each child supplies an
 * id naming the flag and a val holding 1 for on, and the flags are plain state read by other code
 * after import.
 */
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    internal class SymmetricKeyOptions : PermissionPropertiesOptions
    {
        #region Symmetric Key options' properties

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
        /// Imports symmetric key options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                // Every child must carry an id attribute. A comment or text node has none, and
                // this line then throws NullReferenceException.
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // A missing val leaves the matching flag unchanged rather than turning it off.
                if (value != null)
                {
                    switch (id)
                    {
                        case "SymmetricKeyProperties":
                            // Parsed with the invariant culture. "1" yields true, any other
                            // integer yields false, and non-integers throw FormatException.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SymmetricKeyPermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SymmetricKeyExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
