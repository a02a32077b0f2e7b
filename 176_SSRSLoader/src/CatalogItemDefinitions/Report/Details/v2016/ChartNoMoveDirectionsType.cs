/*
 * Reads eight direction settings (up, down, left, right and the four diagonals) from a chart's
 * no-move-directions element. Each property is a separate string lookup of the child element with
 * the same name. The lookup is repeated on every access, with nothing cached and no nested
 * wrappers.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartNoMoveDirectionsType : XmlDefinitionBase
    {
        public ChartNoMoveDirectionsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// Values are returned as strings, and any conversion to booleans is left to callers.
        /// </summary>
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
