// Stand-in for DevExpress.Utils.Menu: a menu item (caption, click handler, image, shortcut) and the popup menu that shows such items.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click, Image image)
        {
            Caption = caption;
            ImageOptions = new DXMenuItemImageOptions();
            Image = image;
            Click += click;
        }

        public string Caption { get; set; }
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public DXMenuItemImageOptions ImageOptions { get; }
        public Image GetImage() => Image;
        public Size GetImageSize() => Image?.Size ?? Size.Empty;
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public Shortcut Shortcut { get; set; }
        public event EventHandler Click;

        public void PerformClick()
        {
            if (Enabled)
                Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
        public DXMenuItem this[string caption] => this.FirstOrDefault(i => i.Caption == caption);
    }

    /// <summary>A menu item that opens its own items.</summary>
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem(string caption) : base(caption, null, null) { }
        public DXSubMenuItem() : this(string.Empty) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
    }

    /// <summary>A menu item's image; no vector images here.</summary>
    public class DXMenuItemImageOptions
    {
        public Image Image { get; set; }
        public bool HasImage => Image != null;
        public bool HasSvgImage => false;
        public Size SvgImageSize { get; set; }
    }

    /// <summary>A popup menu: a submenu item whose items are shown at a point of a control.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        /// <summary>The item (here or in a submenu) whose tag is the given id, or null.</summary>
        public DXMenuItem Find(object tag)
        {
            return Find(Items, tag);
        }

        private static DXMenuItem Find(DXMenuItemCollection items, object tag)
        {
            foreach (DXMenuItem item in items)
            {
                if (Equals(item.Tag, tag))
                    return item;
                if (item is DXSubMenuItem sub && Find(sub.Items, tag) is DXMenuItem found)
                    return found;
            }
            return null;
        }

        /// <summary>Shows the items as a context menu strip at a point of the control.</summary>
        public void Show(Control control, Point location)
        {
            var strip = new ContextMenuStrip();
            foreach (DXMenuItem item in Items)
            {
                if (!item.Visible)
                    continue;
                if (item.BeginGroup && strip.Items.Count > 0)
                    strip.Items.Add(new ToolStripSeparator());
                DXMenuItem current = item;
                var menuItem = new ToolStripMenuItem(item.Caption, item.Image, (s, e) => current.PerformClick()) { Enabled = item.Enabled, ShortcutKeys = (Keys)item.Shortcut };
                strip.Items.Add(menuItem);
            }
            strip.Show(control, location);
        }
    }
}
