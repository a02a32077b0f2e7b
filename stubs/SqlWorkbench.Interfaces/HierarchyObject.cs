// Stand-in for SSMS's Object Explorer menu hierarchy object (the base of a node's menu handler): a node menu that holds named children and properties, and its copy.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class HierarchyObject : IMenuHandler, ICloneable
    {
        readonly Dictionary<string, object> m_children = new Dictionary<string, object>();
        readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public virtual void AddChild(string name, object value)
        {
            m_children[name] = value;
        }

        public virtual void AddProperty(string name, object value)
        {
            m_properties[name] = value;
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
