/*
 * Reads the column span and row span of a cell-contents node as integers, afresh each time a
 * property is read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class CellContentsType : XmlDefinitionBase
    {
        public CellContentsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        #region Definition node values

        public int ColSpan
        {
            get
            {
                // The ColSpan text is converted with int.Parse, so "3" becomes 3. What an absent
                // element yields is left to ElementValueSafe.
                return Definition.ElementValueSafe
                    <int>(DefinitionNamespace + "ColSpan", int.Parse);
            }
        }

        public int RowSpan
        {
            get
            {
                return Definition.ElementValueSafe
                    <int>(DefinitionNamespace + "RowSpan", int.Parse);
            }
        }

        #endregion
    }
}
