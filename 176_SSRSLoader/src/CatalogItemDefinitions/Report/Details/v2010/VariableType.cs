/*
 * Models one variable: its name comes from an attribute, and its value and writable flag come from
 * child elements.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class VariableType : XmlDefinitionBase
    {
        public VariableType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// Name is looked up with no namespace, unlike the child elements. XElement.Attribute
        /// returns null when the attribute is absent, so reading Name then throws
        /// NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        public bool Writable => Definition.ElementValueSafe(DefinitionNamespace + "Writable", bool.Parse, false);
    }
}
