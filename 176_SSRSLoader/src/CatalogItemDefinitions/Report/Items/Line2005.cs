/*
 * Represents a line element of a 2005-schema report definition. It adds one value to what
 * Item2005Base provides: the raw text of its LinkToChild child.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Line2005 : Item2005Base, ILine
    {
        #region Constructors

        public Line2005(Context context,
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
        /// Read from the LinkToChild child in DefinitionNamespace on every access. The text is
        /// neither cached nor parsed.
        /// </summary>
        public string LinkToChild
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "LinkToChild");
            }
        }

        #endregion //Properties
    }
}
