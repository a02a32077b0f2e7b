/*
 * Represents a line element of a 2008-schema report definition. It adds no members of its own, so
 * all data comes from Item2008Base.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Exists so a 2008 line can be handled through ILine. The constructor just forwards its
    /// arguments to the base class.
    /// </summary>
    public class Line2008 : Item2008Base, ILine
    {
        #region Constructors

        public Line2008(Context context,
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
