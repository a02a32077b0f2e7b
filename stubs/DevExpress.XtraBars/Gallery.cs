// Stand-in for the DevExpress gallery control (XtraBars, not served by NuGet): a scrolling panel of items, each a flat button
// showing its image, caption and description; clicking one raises the gallery's item click.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum GalleryItemAlignment { Near, Center, Far, Stretch }
    public enum ShowScrollBar { Auto, Show, Hide }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum GallerySizeMode { Default, None, Vertical, Both }

    public class GalleryItem
    {
        public string Caption { get; set; }
        public string Description { get; set; }
        public Image Image { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
    }

    public class GalleryItemCollection : Collection<GalleryItem>
    {
        public void AddRange(GalleryItem[] items) { foreach (var item in items) Add(item); }
    }

    public class GalleryItemGroup
    {
        public string Caption { get; set; }
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }

    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        internal event Action Changed;
        public void AddRange(GalleryItemGroup[] groups) { foreach (var group in groups) Add(group); Changed?.Invoke(); }
    }

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item) { Item = item; }
        public GalleryItem Item { get; }
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryStateAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
    }

    public class GalleryAppearances
    {
        public GalleryStateAppearances ItemCaptionAppearance { get; } = new GalleryStateAppearances();
        public GalleryStateAppearances ItemDescriptionAppearance { get; } = new GalleryStateAppearances();
    }

    public class GalleryControlGallery
    {
        private readonly GalleryControl m_owner;

        internal GalleryControlGallery(GalleryControl owner)
        {
            m_owner = owner;
            Groups.Changed += m_owner.Build;
        }

        public GalleryAppearances Appearance { get; } = new GalleryAppearances();
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
        public GallerySizeMode AutoSize { get; set; }
        public Color BackColor { get; set; }
        public int ColumnCount { get; set; } = 1;
        public int RowCount { get; set; }
        public int DistanceBetweenItems { get; set; }
        public int DistanceItemCaptionToDescription { get; set; }
        public int DistanceItemImageToText { get; set; }
        public bool DrawImageBackground { get; set; }
        public Gallery.GalleryItemAlignment FirstItemVertAlignment { get; set; }
        public bool FixedImageSize { get; set; }
        public DevExpress.Utils.Drawing.ImageLayoutMode ItemImageLayout { get; set; }
        public Locations ItemImageLocation { get; set; }
        public bool ShowGroupCaption { get; set; }
        public bool ShowItemText { get; set; } = true;
        public Gallery.ShowScrollBar ShowScrollBar { get; set; }
        public bool StretchItems { get; set; }
        public event GalleryItemClickEventHandler ItemClick;

        internal void RaiseItemClick(GalleryItem item) { ItemClick?.Invoke(this, new GalleryItemClickEventArgs(item)); }
    }

    public class GalleryControl : Panel, ISupportInitialize
    {
        private readonly FlowLayoutPanel m_items = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public GalleryControl()
        {
            Gallery = new GalleryControlGallery(this);
            Controls.Add(m_items);
        }

        public GalleryControlGallery Gallery { get; }

        /// <summary>The border as the editors name it: none or any border.</summary>
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; }
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public int DesignGalleryGroupIndex { get; set; }
        public int DesignGalleryItemIndex { get; set; }
        public void BeginInit() { }
        public void EndInit() { Build(); }

        internal void Build()
        {
            m_items.Controls.Clear();
            foreach (var group in Gallery.Groups)
            {
                foreach (var item in group.Items)
                {
                    var current = item;
                    var button = new Button
                    {
                        FlatStyle = FlatStyle.Flat,
                        TextAlign = ContentAlignment.MiddleLeft,
                        ImageAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        Image = item.Image,
                        Text = item.Caption + Environment.NewLine + item.Description,
                        AutoSize = true,
                        Margin = new Padding(4, Gallery.DistanceBetweenItems / 2, 4, Gallery.DistanceBetweenItems / 2)
                    };
                    button.FlatAppearance.BorderSize = 0;
                    button.Click += (s, e) => Gallery.RaiseItemClick(current);
                    m_items.Controls.Add(button);
                }
            }
        }
    }

    /// <summary>The client area the designer adds to a gallery control; the stand-in draws its items itself.</summary>
    public class GalleryControlClient : Control
    {
        public GalleryControl GalleryControl { get; set; }
    }
}
