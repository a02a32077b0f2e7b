/*
 * Exposes the image element of a 2005-schema report definition as five string properties:
 * LinkToChild, MIMEType, Sizing, Source and Value. Each one reads the same-named child in
 * DefinitionNamespace at the moment it is called. Nothing is cached or parsed into a typed value.
 * Context, Host, Definition and the parent item are all handled by Item2005Base through the
 * constructor.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Image2005 : Item2005Base, IImage
    {
        #region Constructors

        public Image2005(Context context,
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

        /// <summary>
        /// Returned as raw element text. Since it is read on demand, it always reflects the current
        /// content of Definition.
        /// </summary>
        public string LinkToChild
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "LinkToChild");
            }
        }

        public string MIMEType
        {
            get
            {
                // Kept as a plain string rather than a parsed content type, so callers get exactly
                // the text stored in the XML.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "MIMEType");
            }
        }

        public string Sizing
        {
            get
            {
                // Returned as raw text. Any comparison must match the spelling used in the report
                // XML.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Sizing");
            }
        }

        public string Source
        {
            get
            {
                // Source is the raw child text. Callers decide how it relates to Value.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Source");
            }
        }

        public string Value
        {
            get
            {
                // Read from the Value child each time. No expression in the text is evaluated
                // here.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Value");
            }
        }

        #endregion //Properties
    }
}
