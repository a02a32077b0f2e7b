/*
 * Base for the definition interfaces, giving access to the raw XML element.
 */
using System.Xml.Linq;

namespace SSRSLoader.Interfaces.CatalogItemDetails.Common
{
    public interface IDefinition
    {
        XElement Xml { get; }
    }
}
