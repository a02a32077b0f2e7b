/*
 * Holds one segment of a parsed context path: its node type name and its named properties, which
 * the parser adds through AddProperty and readers fetch by name through the indexer.
 */
using System.Collections.Specialized;

namespace SelsaRen.UnitTest.Ssms.ContextParser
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

        public string NodeTypeName => m_nodeTypName;

        /// <summary>
        /// Returns null for an unknown name, and a name added twice returns both values joined by a
        /// comma, as NameValueCollection does.
        /// </summary>
        public string this[string propertyName] => m_properties[propertyName];

        public void AddProperty(string propertyName, string propertyValue)
        {
            m_properties.Add(propertyName, propertyValue);
        }
    }
}
