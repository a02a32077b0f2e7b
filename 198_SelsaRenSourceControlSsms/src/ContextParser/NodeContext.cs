/*
 * Holds a node type name plus named string properties for one parsed context node.
 */
using System.Collections.Specialized;

namespace SelsaRen.SourceControl.Ssms.ContextParser
{
    internal sealed class NodeContext
    {
        private readonly string m_nodeTypName;
        private readonly NameValueCollection m_properties;

        public NodeContext(string nodeName)
        {
            m_nodeTypName = nodeName;
            m_properties = new NameValueCollection();
        }

        public string NodeTypeName { get { return m_nodeTypName; } }

        public string this[string propertyName]
        {
            get { return m_properties[propertyName]; }
        }

        /// <summary>
        /// NameValueCollection keeps duplicate names: adding a name twice makes the indexer return
        /// both values joined by a comma, and an unknown name returns null.
        /// </summary>
        public void AddProperty(string propertyName, string propertyValue)
        {
            m_properties.Add(propertyName, propertyValue);
        }
    }
}
