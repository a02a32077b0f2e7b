/*
 * Exposes the four text children of a background image element as raw, unparsed strings, read
 * again from the XML on each property access; nothing is cached and no child wrapper is created.
 */
#region

using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class BackgroundImageType : XmlDefinitionBase
    {
        public BackgroundImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition) { }


        public string BackgroundRepeat => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundRepeat");
        
        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");
        
        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");
        
        /// <summary>
        /// Value is read as plain text like the others, with no decoding applied here.
        /// </summary>
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
