/*
 * Represents one custom property entry as a name and value pair, both read as raw text from
 * namespaced child elements each time they are accessed.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class CustomPropertyType : XmlDefinitionBase
    {
    public CustomPropertyType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        }

    /// <summary>
    /// Here Name is a child element, unlike the attribute-based Name on the chart series and title
    /// types.
    /// </summary>
    public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");
    public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
  }
