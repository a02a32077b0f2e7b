// Stand-in for the DevExpress image collection: a list of images of one size that editors draw by index.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>The serialized images of a designer resource; the stand-in reads none.</summary>
    public class ImageCollectionStreamer
    {
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly List<Image> m_images = new List<Image>();

        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionStreamer ImageStream { get; set; }
        public IList<Image> Images => m_images;

        public void AddImage(Image image) { m_images.Add(image); }
        public void Clear() { m_images.Clear(); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.Win
{
    /// <summary>An editor with a drop-down window.</summary>
    public interface IPopupControl
    {
        System.Windows.Forms.Control PopupWindow { get; }
    }
}
