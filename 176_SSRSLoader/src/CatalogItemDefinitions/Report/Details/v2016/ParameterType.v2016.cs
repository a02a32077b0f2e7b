/*
 * Wraps a parameter element, returning its Name attribute and its Omit and Value children as raw
 * strings. A missing Name attribute makes the Name getter throw, since Attribute then returns
 * null.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ParameterType : XmlDefinitionBase
    {
        public ParameterType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }
        
        public string Name => Definition.Attribute("Name").Value;

        public string Omit => Definition.ElementValueRawSafe(DefinitionNamespace + "Omit");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
