/*
 * Models a thermometer element. BulbOffset, BulbSize and ThermometerStyle are strings re-read on
 * each access. The Style child is wrapped in the v2010 StyleType once, when Style is first read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ThermometerType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ThermometerType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string BulbOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "BulbOffset");

        public string BulbSize => Definition.ElementValueRawSafe(DefinitionNamespace + "BulbSize");

        public StyleType Style => m_style.Value;

        public string ThermometerStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "ThermometerStyle");

        private StyleType GetStyle()
        {
            // The Style child is looked up under the same name used by TextRunType and
            // TickMarkStyleType, so all three share one style wrapper.
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
