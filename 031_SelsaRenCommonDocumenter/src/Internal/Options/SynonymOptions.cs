/*
 * Converts a synonym options node into properties, permissions and extended-properties flags by
 * matching each child's id and reading its val.
 */
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    internal class SynonymOptions : PermissionPropertiesOptions
    {
        #region Synonym options' properties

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
        /// Imports synonym options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                // Children without an id, including non-element nodes, throw
                // NullReferenceException here, so the options node should hold only option
                // elements.
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // A child without val is skipped, so a flag read earlier keeps its value.
                if (value != null)
                {
                    // Ids outside the three listed cases are ignored, and a repeated id ends with
                    // the last value read. For example, id="SynonymExtendedProperties" val="1"
                    // sets ExtendedProperties true.
                    switch (id)
                    {
                        case "SynonymProperties":
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SynonymPermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SynonymExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
