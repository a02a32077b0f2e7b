/*
 * Holds one segment of a parsed context path: its type name and its @name='value' pairs. The pairs
 * live in a NameValueCollection, so the indexer returns null for a missing name and comma-joins
 * values added twice under one name.
 */
using System.Collections.Specialized;

namespace SelsaRen.Common.Extensibility.Utils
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
        public string this[string propertyName] { get { return m_properties[propertyName]; } }

        public void AddProperty(string propertyName, string propertyValue)
        {
        	m_properties.Add(propertyName, propertyValue);
        }
    }
}
