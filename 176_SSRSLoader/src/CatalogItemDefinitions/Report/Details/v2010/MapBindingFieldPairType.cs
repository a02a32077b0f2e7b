/*
 * Wraps a map binding field pair and returns its binding expression and field name as raw strings
 * read from the XML on each access.
 */
using Interfaces = SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class MapBindingFieldPairType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        public MapBindingFieldPairType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// The element name comes from nameof, so renaming either property changes the XML element
        /// it reads.
        /// </summary>
        public String BindingExpression => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(BindingExpression));

        public String FieldName => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FieldName));
    }
}
