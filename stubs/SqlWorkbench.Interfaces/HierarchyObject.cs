// Stand-in for SSMS's Object Explorer hierarchy object (the base of a node's menu handler): children and properties it is given, and its copy.
using System;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class HierarchyObject : ICloneable
    {
        public virtual void AddChild(string name, object value)
        {
        }

        public virtual void AddProperty(string name, object value)
        {
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
