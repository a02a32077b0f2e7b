/*
 * Wraps a column element and exposes only its Width child as a string.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixColumnType : XmlDefinitionBase
    {
        #region Constructor

        public TablixColumnType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// This value is read again on every get. Renaming the property changes the element looked
        /// up, because the name comes from nameof.
        /// </summary>
        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Width));

        #endregion Properties
    }
}
