/*
 * Background image settings: source, value, MIME type and repeat mode, all kept as strings.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common
{
    public interface IBackgroundImage
    {
        string BackgroundRepeat { get; }
        string MIMEType { get; }
        string Source { get; }
        string Value { get; }
    }
}
