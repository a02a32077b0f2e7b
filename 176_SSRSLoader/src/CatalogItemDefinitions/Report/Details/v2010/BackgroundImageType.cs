/*
 * Gives string access to the parts of a background image element. Each property looks up one child
 * in DefinitionNamespace and returns its raw value on every read, with no caching and no nested
 * wrappers.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class BackgroundImageType : XmlDefinitionBase
    {

        public BackgroundImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public String BackgroundRepeat => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundRepeat");

        public String MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public String Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        /// <summary>
        /// Source and Value are returned as separate raw strings; nothing here interprets one in
        /// terms of the other.
        /// </summary>
        public String Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public String TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public String Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

    }
}
