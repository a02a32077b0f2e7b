/*
 * Reads one variable: Name from an attribute, Value as raw text and Writable parsed as a bool.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class VariableType : XmlDefinitionBase
    {

        public VariableType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Name => Definition.Attribute("Name").Value;

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case; false is passed alongside it.
        /// </summary>
        public bool Writable => Definition.ElementValueSafe(DefinitionNamespace + "Writable", bool.Parse, false);

    }
}
