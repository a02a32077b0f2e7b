// Stand-in for the DevExpress image collection: a list of images of one size that editors draw by index.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>The serialized images of a designer resource; the stand-in reads none.</summary>
    public class ImageCollectionStreamer
    {
    }

    public class DPIAwareImageCollectionStreamer
    {
    }

    public class DPIAwareImageCollection : ImageCollection
    {
        public DPIAwareImageCollectionStreamer Stream { get; set; }
        public DPIAwareImageCollection() { }
        public DPIAwareImageCollection(IContainer container) : base(container) { }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageCollectionImages m_images = new ImageCollectionImages();

        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public ImageCollection(bool isDpiAware) { }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionStreamer ImageStream { get; set; }
        public DefaultBoolean IsDpiAware { get; set; }
        public ImageCollectionImages Images => m_images;

        public void AddImage(Image image) { m_images.Add(image); }
        public void InsertImage(Image image, string key, Type resourceType, int index) { m_images.Insert(Math.Min(Math.Max(index, 0), m_images.Count), image, key); }
        public void Clear() { m_images.Clear(); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils
{
    /// <summary>The images of a collection, each with the key it was added under (empty when added without one).</summary>
    public class ImageCollectionImages : List<Image>
    {
        private readonly Dictionary<Image, string> m_keys = new Dictionary<Image, string>();

        public List<string> Keys => this.Select(i => m_keys.TryGetValue(i, out string key) ? key : string.Empty).ToList();

        public new int Add(Image image)
        {
            base.Add(image);
            return Count - 1;
        }

        public void Add(Image image, string key)
        {
            Add(image);
            m_keys[image] = key;
        }

        public void Insert(int index, Image image, string key)
        {
            Insert(index, image);
            m_keys[image] = key;
        }

        public void SetKeyName(int index, string key)
        {
            if (index >= 0 && index < Count)
                m_keys[this[index]] = key;
        }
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
