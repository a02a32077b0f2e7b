/*
 * Exposes the visibility settings of a 2008 report item. Hidden and ToggleItem come back as the
 * raw text of their child elements on every read, so Hidden is a string rather than a parsed
 * boolean.
 */
#region Using Directives

using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class VisibilityType : XmlDefinitionBase
    {

        #region Construction

        public VisibilityType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {

        }

        #endregion

        #region Public Properties

        public string Hidden
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden"); }
        }

        public string ToggleItem
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ToggleItem"); }
        }

        #endregion

    }
}
