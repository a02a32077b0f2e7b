/*
 * Represents a list element of a 2008-schema report definition by reusing Tablix2008 unchanged.
 * All of its data comes from that base class, and the constructor only forwards its arguments.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Adds IList on top of Tablix2008, so the same wrapper can be reached through either the list
    /// or the tablix abstraction.
    /// </summary>
    public class List2008 : Tablix2008, IList
    {
        #region Constructors

        public List2008(Context context,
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
