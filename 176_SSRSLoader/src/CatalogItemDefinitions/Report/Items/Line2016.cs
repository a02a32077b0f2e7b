/*
 * Represents a line element of a 2016-schema report definition. It adds no members of its own, so
 * all data comes from Item2016Base.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Exists so a 2016 line can be handled through ILine. The constructor just forwards its
    /// arguments to the base class.
    /// </summary>
    public class Line2016 : Item2016Base, ILine
    {
        #region Constructors

        public Line2016(Context context,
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
    }
}
