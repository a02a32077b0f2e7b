/*
 * Exposes a chart element's four placement values as raw strings, each read from a child element
 * of the wrapped definition in DefinitionNamespace. Nothing is cached, so every property read goes
 * back to the XElement held by XmlDefinitionBase.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartElementPositionType : XmlDefinitionBase
    {
        public ChartElementPositionType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        { }

        #region Properties

        public string Height
        {
            get
            {
                // The name is qualified with DefinitionNamespace, so a Height child in any other
                // namespace is not matched; the text comes back unparsed, with no unit conversion.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Height");
            }
        }

        public string Left
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Left");
            }
        }

        public string Top
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Top");
            }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
            }
        }

        #endregion
    }
}
