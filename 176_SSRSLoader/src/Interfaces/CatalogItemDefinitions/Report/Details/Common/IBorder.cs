/*
 * A border made of separate colour, style and width parts.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common
{
    public interface IBorder
    {
        IBorderColor Color { get; }
        IBorderStyle Style { get; }
        IBorderWidth Width { get; }
    }
}
