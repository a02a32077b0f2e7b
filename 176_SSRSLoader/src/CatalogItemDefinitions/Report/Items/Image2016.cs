/*
 * Exposes the image element of a 2016-schema report definition as four string properties:
 * MIMEType, Sizing, Source and Value. Each one is looked up in the same-named child in
 * DefinitionNamespace on every access. No value is cached or converted. The shared item state
 * comes from Item2016Base through the constructor.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Image2016 : Item2016Base, IImage
    {
        #region Constructors

        public Image2016(Context context,
                         ICatalogItem host,
                         XElement definition,
                         IItem parent)
            : base(context,
                   host,
                   definition,
                   parent)
        {
        }

        #endregion //Constructors

        #region Properties

        public string MIMEType
        {
            get
            {
                // Returned as raw element text, not a parsed content type.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "MIMEType");
            }
        }

        public string Sizing
        {
            get
            {
                // Raw text. Comparisons must match the spelling in the report XML.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Sizing");
            }
        }

        public string Source
        {
            get
            {
                // The child text is returned unchanged. Callers interpret it together with Value.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Source");
            }
        }

        public string Value
        {
            get
            {
                // Re-read on each call. An expression in the text is returned unevaluated.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Value");
            }
        }

        #endregion //Properties
    }
}
