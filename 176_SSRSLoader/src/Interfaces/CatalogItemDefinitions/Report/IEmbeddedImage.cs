/*
 * An image embedded in a report, offered as Base64 text, as raw bytes and as a System.Drawing
 * Image.
 */
using System.Drawing;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IEmbeddedImage
    {
        string BodyAsBase64 { get; }
        byte[] BodyAsBytes { get; }
        Image Image { get; }
        string Name { get; }
        string Type { get; }
    }
}
