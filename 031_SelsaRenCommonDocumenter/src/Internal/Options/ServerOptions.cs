using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Server documents only one switch and does not derive from the shared permission/properties
    /// base.
    /// </summary>
    internal class ServerOptions
    {
        #region Server options' properties

        /// <summary>
        /// Gets a value indicating whether properties option is on
        /// </summary>
        public bool Properties
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Imports server options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Children without an "id" attribute, including non-element nodes, make this loop
            // throw.
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // Every id other than "ServerProperties" is ignored, as is an entry without "val".
                if(value != null && id == "ServerProperties")
                {
                    Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                }
            }
        }

        #endregion
    }
}
