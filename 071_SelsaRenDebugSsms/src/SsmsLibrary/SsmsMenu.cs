using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    /// <summary>
    /// An add-in menu shown on the Object Explorer's context menu for nodes of one type
    /// </summary>
    public class SsmsMenu
    {
        internal SsmsMenu(SsmsMenuDescription description)
        {
            Name = description.Name;
            Text = description.Text;
            NodeType = description.NodeType;
            Items = new List<SsmsMenuItem>();
            Menu = new ToolStripMenuItem(description.Text) { Name = description.Name };
            if (description.MenuItemDescriptions != null)
            {
                foreach (SsmsMenuItemDescription itemDescription in description.MenuItemDescriptions)
                {
                    var item = new SsmsMenuItem(itemDescription);
                    if (itemDescription.breakBefore)
                        Menu.DropDownItems.Add(new ToolStripSeparator());
                    Menu.DropDownItems.Add(item.Item);
                    Items.Add(item);
                }
            }
        }

        public string Name { get; private set; }
        public string Text { get; private set; }
        public string NodeType { get; private set; }
        public List<SsmsMenuItem> Items { get; private set; }
        internal ToolStripMenuItem Menu { get; private set; }
    }
}
