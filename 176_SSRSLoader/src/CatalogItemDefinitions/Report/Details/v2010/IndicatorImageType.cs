/*
 * Wraps an indicator image element and returns six of its child values as raw strings. Nothing is
 * cached, so each property read queries the XML again, and a later change to the element shows up
 * on the next read.
 */
using Interfaces = SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class IndicatorImageType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        public IndicatorImageType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// Each element name is qualified by DefinitionNamespace, so a child in another namespace
        /// does not match.
        /// </summary>
        public String HueColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");

        public String MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public String Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public String Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public String TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public String Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
