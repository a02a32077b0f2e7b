/*
 * Wraps a 2008 toggle image element and exposes only its InitialState child, returned as raw
 * element text each time it is read. The constructor adds nothing beyond passing its arguments to
 * the base class.
 */
#region Using Directives

using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ToggleImageType : XmlDefinitionBase
    {

        #region Construction

        public ToggleImageType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {

        }

        #endregion

        #region Public Properties

        public string InitialState
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "InitialState"); }
        }

        #endregion

    }
}
