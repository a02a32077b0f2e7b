/*
 * Wraps one XML element and exposes six of its child elements, such as Source, MIMEType and
 * Transparency, as unparsed strings. The type holds no state of its own beyond what the base class
 * keeps. Each read queries Definition again, so edits made to the underlying XElement are visible
 * on the next read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class StateImageType : XmlDefinitionBase
    {
        public StateImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// Color and numeric values come back exactly as written in the element text. For example,
        /// a Transparency of "50" is returned as the string "50", not as a number, so any
        /// conversion belongs to the caller.
        /// </summary>
        public string HueColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor", default(string));
            }
        }

        public string MIMEType
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType", default(string));
            }
        }

        public string Source
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Source", default(string));
            }
        }

        public string Transparency
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency", default(string));
            }
        }

        public string TransparentColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor", default(string));
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Value", default(string));
            }
        }
    }
}
