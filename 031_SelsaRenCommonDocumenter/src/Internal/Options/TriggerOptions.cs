using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Trigger options derive only from the properties base, so triggers have no Permissions
    /// switch.
    /// </summary>
    internal class TriggerOptions : PropertiesOptions
    {
        #region Trigger options' properties

        /// <summary>
        /// Gets a value indicating whether extended property is on
        /// </summary>
        public bool ExtendedProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether options section is on
        /// </summary>
        public bool OptionsSection
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether type is on
        /// </summary>
        public bool TypeOption
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Imports trigger options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Each child must be an element with an "id" attribute. Without one, the lookup
            // throws.
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // Entries lacking "val" leave their flag unchanged. Unknown ids are ignored, and
                // the last duplicate wins.
                if (value != null)
                {
                    switch (id)
                    {
                        case "TriggerProperties":
                            // Only a parsed 1 turns a flag on; non-numeric values throw
                            // FormatException.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // "TriggerOptions" sets OptionsSection, and "TriggerType" sets TypeOption.
                        case "TriggerOptions":
                            OptionsSection = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TriggerType":
                            TypeOption = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TriggerExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
