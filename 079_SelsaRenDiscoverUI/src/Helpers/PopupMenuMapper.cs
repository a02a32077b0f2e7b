using DevExpress.XtraBars;
using System.Collections.Generic;

namespace SelsaRen.Discover.UI.Helpers
{
    /// <summary>
    /// Maps PopupMenu properties with menu item
    /// </summary>
    internal class PopupMenuMapper
    {
        /// <summary>
        /// Copies the popup menu from one menu to SubMenu
        /// </summary>
        /// <param name="menu">The extended PopupMenu</param>
        /// <param name="subMenu">The SubMenu</param>
        public static void CopyPopupMenuToSubMenu(PopupMenu menu, BarSubItem subMenu)
        {
            foreach (BarItemLink barItem in menu.ItemLinks)
                subMenu.AddItem(barItem.Item);
        }

        /// <summary>
        /// Copies the popup menu.
        /// </summary>
        /// <param name="subMenuFrom">The menu which will be copied</param>
        /// <param name="subMenuTo">The menu to copy to</param>
        public static void CopyPopupMenuToSubMenu(BarSubItem subMenuFrom, BarSubItem subMenuTo)
        {
            foreach (BarItemLink barItem in subMenuFrom.ItemLinks)
                subMenuTo.AddItem(barItem.Item);
        }

        /// <summary>
        /// Maps the context menu.
        /// </summary>
        /// <param name="menu">The menu.</param>
        /// <param name="map">The map.</param>
        /// <param name="copyHeaders">if set to <c>true</c> [copy headers].</param>
        public static void MapContextMenu(PopupMenu menu, IDictionary<BarItem, BarItem> map, bool copyHeaders = true)
        {
            var barItemLinks = GetAllItems(menu.ItemLinks);
            foreach (var barItem in barItemLinks)
                if (map.TryGetValue(barItem.Item, out var value))
                    // adding click events of menu items to appropriate toolstrip items
                    barItem.Item.ItemClick += (sender, args) =>
                    {
                        value.PerformClick();
                    };
        }

        /// <summary>
        /// Gets all sub items in menu.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns>IEnumerable{BarItemLink}</returns>
        private static IEnumerable<BarItemLink> GetAllItems(BarItemLinkCollection items)
        {
            foreach (BarItemLink item in items)
            {
                yield return item;

                if (item.GetType() == typeof(BarSubItemLink))
                    if (item.Item is BarSubItem menu)
                    {
                        var subItems = GetAllItems(menu.ItemLinks);
                        foreach (var subItem in subItems)
                            yield return subItem;
                    }
            }
        }
    }
}
