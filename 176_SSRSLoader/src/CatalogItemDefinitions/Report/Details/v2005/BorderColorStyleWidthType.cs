/*
 * Gives string access to the Default, Top, Bottom, Left and Right children of one border element,
 * reading each one again from the XML on every call. No side property falls back to Default here;
 * combining a side with the default is left to callers.
 */
#region

using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class BorderColorStyleWidthType : XmlDefinitionBase
    {
        public BorderColorStyleWidthType(Context context, ICatalogItem host, XElement definition) : base(context,
            host, definition) { }


        public string Bottom => Definition.ElementValueRawSafe(DefinitionNamespace + "Bottom");

        public string Default => Definition.ElementValueRawSafe(DefinitionNamespace + "Default");

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        public string Right => Definition.ElementValueRawSafe(DefinitionNamespace + "Right");

        public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");
    }
}
