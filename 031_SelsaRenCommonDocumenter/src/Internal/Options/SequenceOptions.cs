/*
 * Reads sequence documentation switches from an XML options node. Each child names a switch in id
 * and gives its state in val, and ImportFromXml is the only writer of ExtendedProperties because
 * its setter is private.
 */
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    internal class SequenceOptions : PermissionPropertiesOptions
    {
        #region Sequence options' properties
       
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
        /// Imports sequence options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                // A child lacking an id attribute, or lacking attributes altogether, such as a
                // comment, throws NullReferenceException here.
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                if (value != null)
                {
                    // Ids not listed are ignored, and when an id repeats, the later child wins.
                    // For example, id="SequencePermissions" val="1" sets Permissions to true.
                    switch (id)
                    {
                        case "SequenceProperties":
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SequencePermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SequenceExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
