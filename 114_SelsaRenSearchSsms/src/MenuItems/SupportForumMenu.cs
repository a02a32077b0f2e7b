/*
 * Declares a "Support forum" entry in the same "SelsaRen Search" menu as the object search entry,
 * made only of fixed values that AddInMenuItemBase reads through overridden properties.
 */
using SelsaRen.Search.Util;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms.MenuItems
{
    /// <summary>
    /// Implements  menu item
    /// </summary>
    public partial class SupportForumMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Both Exec and the key bindings are empty, so this entry only shows text in the "SelsaRen
        /// Search" menu.
        /// </summary>
        public SupportForumMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
        }

        public override string ShortName
        {
            get
            {
                // This short name has to differ from the other entries' names, such as
                // "DatabaseObjectSearchMenu", because each entry is registered under it.
                return "SupportForum";
            }
        }
        public override string ButtonText
        {
            get
            {
                return "Support forum";
            }
        }
        public override string ToolTip
        {
            get
            {
                return "SupportForum Tooltip TODO!";
            }
        }
        public override int Bitmap
        {
            get
            {
                return 0;
            }
        }
        public override object[] Bindings
        {
            get
            {
                // Null means no key binding is registered, the same result the object search entry
                // gives when its shortcut is off.
                return null;
            }
        }

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            // The entry is displayed whatever hierarchy item is passed.
            return true;
        }

        public override string MenuName
        {
            get
            {
                return "SelsaRen Search";
            }
        }
    }
}
