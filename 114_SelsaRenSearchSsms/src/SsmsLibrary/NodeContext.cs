using System.Collections.Specialized;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// Represent a SQL Server Management Studio object node.
    /// </summary>
    /// Using the Getter to get the value of a property.
    sealed class NodeContext
    {
        /// <summary>
        /// Node type name as read from the path, for example the text before a '[' or '/'.
        /// </summary>
        readonly string m_nodeTypName;
        /// <summary>
        /// NameValueCollection allows repeated names; the indexer then returns all values for that
        /// name joined by commas.
        /// </summary>
        readonly NameValueCollection m_properties;

        #region Properties

        public NodeContext(string nodeName)
        {
            m_nodeTypName = nodeName;
            m_properties = new NameValueCollection();

        }

        public string NodeTypeName
        {
            get
            {
                return m_nodeTypName;
            }
        }

        /// <summary>
        /// Getter to retrieve an attribute of a node.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>The property value</returns>
        public string this[string propertyName]
        {
            get
            {
                // Returns null when the property was never added.
                return m_properties[propertyName];
            }
        }

        public void AddProperty(string propertyName, string propertyValue)
        {
            m_properties.Add(propertyName, propertyValue);
        }

        #endregion
    }

}
