using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Helpers;
using Xunit;

namespace Extensibility.Tests
{
    public class MenuTests
    {
        [Fact]
        public void CommandsAreNumberedAndNamedAndANodeCommandReservesThreeIds()
        {
            var launch = new Item("Launch");
            var help = new Item("Help (online)");
            var menu = new Item("SelsaRen");
            menu.Items.Add(launch);
            menu.Items.Add(help);
            var node = new Item("Script node") { ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_NODE };
            var after = new Item("After");

            int cmd = 256;
            foreach (var item in new[] { menu, node, after })
            {
                WrapperMenuItemHelper.genComandsId(item, ref cmd, item.IsNodeContext);
            }

            Assert.Equal(new[] { 256, 257, 258, 259, 262 }, new[] { menu.CommandID, launch.CommandID, help.CommandID, node.CommandID, after.CommandID });
            Assert.Equal("Helponline_258", help.CommandName);
        }

        [Fact]
        public void AHostCommandNameFindsItsItemInSubmenusAndContextCopies()
        {
            var about = new Item("About") { CommandName = "About_300" };
            var help = new Item("Help") { CommandName = "Help_299" };
            help.Items.Add(about);
            var menus = new List<Item> { new Item("Launch") { CommandName = "Launch_298" }, help };

            Assert.Same(about, WrapperMenuItemHelper.FirstOrDefaultItem(menus, "About_300"));
            Assert.Null(WrapperMenuItemHelper.FirstOrDefaultItem(menus, "About_301"));
        }

        [Fact]
        public void ACopiedNodeCommandGetsFreshIdsAndItsOwnName()
        {
            Item.UniqueId = 400;
            var node = new Item("Script node") { CommandID = 261, ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_NODE };
            node.Items.Add(new Item("As create") { CommandID = 264 });

            Item copy = node.Copy();

            Assert.Equal(400, copy.CommandID);
            Assert.Equal("Scriptnode_400", copy.CommandName);
            Assert.Equal(403, copy.Items[0].CommandID);
            Assert.Equal(404, Item.UniqueId);
        }

        [Fact]
        public void ShortcutTextBecomesKeys()
        {
            Assert.Equal(Keys.Control | Keys.Shift | Keys.K, ItemShortcutHelper.ConvertKey("Ctrl+Shift+K"));
            Assert.Null(ItemShortcutHelper.ConvertKey("Ctrl+Nothing"));
        }
    }
}
