/*
 * Exposes the image fields HueColor, MIMEType, Source, TransparentColor and Value of a 2008
 * element as raw strings, each re-read from the element on every access. It keeps no state of its
 * own, and TickMarkStyleType also uses it for its TickMarkImage child.
 */
#region Using Directives

using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TopImageType : XmlDefinitionBase
    {

        #region Public Properties

        public string HueColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor"); }
        }

        public string MIMEType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType"); }
        }

        public string Source
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Source"); }
        }

        public string TransparentColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor"); }
        }

        /// <summary>
        /// Value is the text of the Value child as written, with no decoding applied here.
        /// </summary>
        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
        }

        #endregion



        #region Construction

        public TopImageType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {

        }

        #endregion

    }
}
