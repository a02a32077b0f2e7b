/*
 * Holds one parsed path segment: its type name and the properties added to it, which are read back
 * by property name.
 */
using System;
using System.Collections.Specialized;

namespace SelsaRen.SourceControl.Ssms.ContextParser
{
    internal sealed class NodeContext
    {
        private readonly string m_nodeTypName;
        /// <summary>
        /// If a name is added twice, both values are kept and the indexer returns them joined by a
        /// comma; an unknown name reads as null.
        /// </summary>
        private readonly NameValueCollection m_properties;

        public NodeContext(String nodeName)
        {
            m_nodeTypName = nodeName;
            m_properties = new NameValueCollection();
        }

        public String NodeTypeName
        {
            get
            {
                return m_nodeTypName;
            }
        }

        public String this[String propertyName]
        {
            get
            {
                return m_properties[propertyName];
            }
        }

        public void AddProperty(String propertyName, String propertyValue)
        {
            m_properties.Add(propertyName, propertyValue);
        }
    }
}
