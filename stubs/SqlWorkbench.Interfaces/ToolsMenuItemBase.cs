// Stand-in for SSMS's Object Explorer context-menu item base: the item's text and node; the host calls Invoke on a click.
using System;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public abstract class ToolsMenuItemBase : ICloneable
    {
        public string Text { get; set; }

        public virtual INodeInformation Parent { get; set; }

        public abstract object Clone();

        protected abstract void Invoke();
    }
}
