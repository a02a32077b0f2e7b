/*
 * Exposes eight direction settings of one chart element as raw strings, each read from its
 * same-named child element on every access. Nothing is cached or parsed and there are no nested
 * wrappers, so the constructor only hands its arguments to the base class.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartNoMoveDirectionsType : XmlDefinitionBase
    {
        public ChartNoMoveDirectionsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Down => Definition.ElementValueRawSafe(DefinitionNamespace + "Down");

        public string DownLeft => Definition.ElementValueRawSafe(DefinitionNamespace + "DownLeft");

        public string DownRight => Definition.ElementValueRawSafe(DefinitionNamespace + "DownRight");

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        public string Right => Definition.ElementValueRawSafe(DefinitionNamespace + "Right");

        public string Up => Definition.ElementValueRawSafe(DefinitionNamespace + "Up");

        public string UpLeft => Definition.ElementValueRawSafe(DefinitionNamespace + "UpLeft");

        public string UpRight => Definition.ElementValueRawSafe(DefinitionNamespace + "UpRight");
    }
}
