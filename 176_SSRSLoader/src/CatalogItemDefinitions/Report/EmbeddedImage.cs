/*
 * Exposes an embedded image element as base64 text, raw bytes and a decoded Image. Each form comes
 * from the one before it: Image reads BodyAsBytes, which reads BodyAsBase64, which reads the
 * ImageData element. Each is cached in its own Lazy field, so decoding happens at most once per
 * instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public class EmbeddedImage : XmlDefinitionBase, IEmbeddedImage
    {
        public EmbeddedImage(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The order of these assignments does not matter, because each value is pulled only
            // when a property is first read.
            m_bodyAsBase64 = new System.Lazy<string>(GetBodyAsBase64);
            m_bodyAsBytes = new System.Lazy<byte[]>(GetBodyAsBytes);
            m_image = new System.Lazy<Image>(GetImage);
        }

        public string BodyAsBase64 => m_bodyAsBase64.Value;

        public byte[] BodyAsBytes => m_bodyAsBytes.Value;

        public Image Image => m_image.Value;

        public string Name => Definition.Attribute("Name").Value;

        public string Type
        {
            get
            {
                var element = Definition.Element(DefinitionNamespace + "MIMEType");

                return element is null
                    ? null
                    : element.Value;
            }
        }

        private string GetBodyAsBase64()
        {
            var element = Definition.Element(DefinitionNamespace + "ImageData");

            return element is null
                ? null
                : element.Value;
        }

        private byte[] GetBodyAsBytes()
        {
            var base64 = BodyAsBase64;

            // A null or whitespace body gives an empty array rather than null. Text that is not
            // valid base64 makes Convert.FromBase64String throw FormatException.
            return base64.IsNullOrWhiteSpace()
                ? new byte[0]
                : Convert.FromBase64String(base64);
        }

        private Image GetImage()
        {
            var imageData = BodyAsBytes;

            // The empty array from a missing or blank ImageData ends here as a null Image, so
            // Image is null whenever there is no image data.
            if (imageData.Length == 0)
            {
                return null;
            }

            // The stream stays open for the life of the Image, as Image.FromStream requires.
            var ms = new MemoryStream(imageData);
            return Image.FromStream(ms);
        }

        private readonly System.Lazy<string> m_bodyAsBase64;
        private readonly System.Lazy<byte[]> m_bodyAsBytes;
        private readonly System.Lazy<Image> m_image;
    }
}
