/*
 * Describes a chart data label through its position, rotation, value text, visibility and a nested
 * style. Style is built lazily and cached, while the other four are read from the XML on every
 * access.
 */
#region

using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class DataLabelType : XmlDefinitionBase
    {
        /// <summary>
        /// System.Lazy is written out in full because this file has no using System directive.
        /// </summary>
        private readonly System.Lazy<StyleType> m_style;
        public DataLabelType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_style = new System.Lazy<StyleType>(GetStyle);
        }

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        /// <summary>
        /// Rotation uses int.Parse, so "45" gives 45 and "-90" gives -90, but "45.5" is not an
        /// integer form int.Parse takes.
        /// </summary>
        public int Rotation => Definition.ElementValueSafe(DefinitionNamespace + "Rotation", int.Parse);

        public StyleType Style => m_style.Value;

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        public bool Visible => Definition.ElementValueSafe(DefinitionNamespace + "Visible", bool.Parse);

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
