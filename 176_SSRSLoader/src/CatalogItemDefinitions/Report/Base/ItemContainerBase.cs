/*
 * Holds the report items nested in a report definition element and builds them on demand. The
 * ReportItems child is turned into item objects by ReportItemDefinitionFactory the first time
 * Items is read. That list is then kept for the object's lifetime. Subclasses such as page headers
 * and footers inherit this and may override GetItems.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Base
{
    public abstract class ItemContainerBase : CatalogItemDefinitions.Base.XmlDefinitionBase, IItemContainer
    {
        protected ItemContainerBase(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_items = new Lazy<IEnumerable<ItemBase>>(GetItems);
        }

        /// <summary>
        /// Narrows the base host to a report; the direct cast throws if the host is some other
        /// catalog item.
        /// </summary>
        protected new Interfaces.CatalogItems.IReport Host
        {
            get
            {
                return (Interfaces.CatalogItems.IReport)base.Host;
            }
        }

        public IEnumerable<IItem> Items
        {
            get
            {
                return m_items.Value;
            }
        }

        protected virtual IEnumerable<ItemBase> GetItems()
        {
            // Items are built with no parent item passed to the factory.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ReportItems", x => ReportItemDefinitionFactory.Construct(Context, Host, x, null)
            );
        }

        private readonly Lazy<IEnumerable<ItemBase>> m_items;
    }
}
