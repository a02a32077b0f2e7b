using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    /// <summary>
    /// One item of the add-in's Object Explorer menu; a click raises OnClick with the node it was shown for
    /// </summary>
    internal class SsmsMenuItem
    {
        public SsmsMenuItem(string text, bool breakBefore, Image image, string shortcut, bool isPopup, List<SsmsMenuItemDescription> children, bool isEnabled)
        {
            Text = text;
            BreakBefore = breakBefore;
            Image = image;
            Shortcut = shortcut;
            IsPopup = isPopup;
            Enabled = isEnabled;
            Visible = true;
            CommandGuid = SsmsObjectExplorerGuids.GuidGroup;
            Children = children == null
                ? new List<SsmsMenuItem>()
                : children.Select(c => new SsmsMenuItem(c.Text, c.BreakBefore, c.Image, c.Shortcut, c.IsPopup, c.Children, isEnabled) { Name = c.Name }).ToList();
            MenuHandler = OnMenuClick;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool BreakBefore { get; set; }
        public Image Image { get; set; }
        public string Shortcut { get; set; }
        public bool IsPopup { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public List<SsmsMenuItem> Children { get; private set; }
        public ObjectType NodeType { get; set; }
        public INodeInformation Parent { get; set; }
        public int ItemId { get; set; }
        public Guid CommandGuid { get; set; }
        public EventHandler MenuHandler { get; private set; }

        public event EventHandler<SsmsMenuClickEventArgs> OnClick;

        private void OnMenuClick(object sender, EventArgs e)
        {
            var item = sender as ToolStripItem;
            if (item != null && !string.IsNullOrEmpty(item.Name))
                Name = item.Name;

            var handler = OnClick;
            if (handler != null)
                handler(this, new SsmsMenuClickEventArgs(Parent == null ? null : new SsmsNodeContext(Parent), this));
        }
    }
}
