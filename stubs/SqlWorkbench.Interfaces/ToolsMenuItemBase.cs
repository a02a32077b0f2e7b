// Stand-in for SSMS's Object Explorer context-menu item base: the item's name, text, node and command (set and id); its menu handler calls Invoke on a click.
using System;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public abstract class ToolsMenuItemBase : ICloneable
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public Guid CommandGuid { get; set; }

        public int ItemId { get; set; }

        public virtual INodeInformation Parent { get; set; }

        public EventHandler MenuHandler
        {
            get { return (sender, e) => Invoke(); }
        }

        public abstract object Clone();

        protected abstract void Invoke();
    }
}
