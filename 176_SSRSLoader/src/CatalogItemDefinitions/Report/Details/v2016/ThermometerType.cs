/*
 * Describes a thermometer element. BulbOffset, BulbSize and ThermometerStyle are raw strings read
 * on each access, and Style is a StyleType built once, on first read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ThermometerType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ThermometerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string BulbOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "BulbOffset");

        public string BulbSize => Definition.ElementValueRawSafe(DefinitionNamespace + "BulbSize");

        public StyleType Style => m_style.Value;

        public string ThermometerStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "ThermometerStyle");

        #region Lazy Reference Retrieval Methods
        private StyleType GetStyle()
        {
            // Uses XElement.Element, which returns null when there is no Style child in
            // DefinitionNamespace; that null is handed to the StyleType constructor unchanged.
            XElement def = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
