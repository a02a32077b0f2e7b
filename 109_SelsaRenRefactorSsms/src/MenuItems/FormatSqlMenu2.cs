/*
 * Builds the Format T-SQL code popup, whose children are one command per formatting profile.
 * UpdateChildrenCommands deletes the previous children and their menus entries, then creates a
 * DynamicCommand per profile in collection order. It attaches the format shortcut only to the
 * profile named as active in ApplicationOptions, adds the commands to the hosting command bar and
 * registers them under progId-qualified names. The same class serves the main menu and, through
 * isContextMenu, a context menu.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.Refactor.Profile;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class FormatSqlMenu2 : AddInMenuItemBase
    {
        /// <summary>
        /// Chosen at construction; it only changes the caption, which drops the ampersand access
        /// key in the context menu.
        /// </summary>
        private bool m_isContextMenu;
        /// <summary>
        /// FormatSqlMenu Constructor.
        /// </summary>
        /// <param name="appObject"></param>
        /// <param name="addinInstance"></param>
        /// <param name="isContextMenu"></param>
        public FormatSqlMenu2(DTE2 appObject, AddIn addinInstance, bool isContextMenu = false)
            : base(appObject, addinInstance)
        {
            CustomIcon = Graphics.RefactorScriptFormat;
            SeparatorMenu = true;
            PopupMenu = true;
            m_isContextMenu = isContextMenu;
        }

        public override string ShortName
        {
            get { return "FormatSql2"; }
        }

        public override string ButtonText
        {
            get { return m_isContextMenu ? "Format T-SQL code" : "&Format T-SQL code"; }
        }

        public override string ToolTip
        {
            get { return "Format T-SQL code according to options set 2.0"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get { return null; }
        }

        public override void Exec()
        {

        }

        /// <returns>Bool indicating if button should be displayed</returns>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Refactor"; }
        }

        /// <summary>
        /// Children from the last UpdateChildrenCommands call, kept so the next call can delete
        /// them and remove their menus entries.
        /// </summary>
        private List<DynamicCommand> childrenCommands = new List<DynamicCommand>();

        /// <summary>
        /// Updates re-factor profiles in the menu.
        /// </summary>
        /// <param name="menus">colection of menu items</param>
        /// <param name="progId">Program Id</param>
        /// <param name="collection">Formatting profiles</param>
        /// <param name="isShortcut">Value indicating if shortcut is set</param>
        /// <param name="shortcutText">String that represent Format shortcut</param>
        /// <param name="pluginCmdBar">Hosting command bar</param>
        public void UpdateChildrenCommands(Dictionary<string, AddInMenuItemBase> menus, string progId,
                                           FormattingOptionsProfileCollection collection, bool isShortcut,
                                           string shortcutText, CommandBar pluginCmdBar)
        {
            foreach (DynamicCommand menuItemBase in childrenCommands)
            {
                menuItemBase.DeleteCommand();
                // The key is rebuilt the same way it was registered: progId, a dot, then the
                // child's ShortName.
                menus.Remove(StringUtility.Format("{0}.{1}", progId, menuItemBase.ShortName));
            }

            childrenCommands.Clear();

            // Profiles are numbered by position: with profiles A, B and C the commands are
            // FormatProfile_0, FormatProfile_1 and FormatProfile_2.
            int i = 0;

            foreach (FormatOptionsProfile2 profile in collection)
            {
                DynamicCommand dc = new DynamicCommand(ApplicationObject, AddInInstance);
                dc.ParentPopup = this;
                // Only a profile whose name equals ActiveProfile gets the bindings, and only when
                // the shortcut is enabled and its text is non-empty. If B is active,
                // FormatProfile_1 alone carries the Global and SQL Query Editor entries.
                if (profile.Name == ApplicationOptions.Instance.Public.ActiveProfile && isShortcut != false && shortcutText != string.Empty)
                    dc.InitializeCommand(StringUtility.Format("FormatProfile_{0}", i), profile.Name, profile.Name, 0,
                                         new object[]{
                                                    "Global::" + shortcutText,
                                                    "SQL Query Editor::" + shortcutText
                                                });
                else
                    dc.InitializeCommand(StringUtility.Format("FormatProfile_{0}", i), profile.Name, profile.Name, 0, null);

                childrenCommands.Add(dc);
                i++;
            }

            // Add menus and register commands
            childrenCommands.Reverse();
            // After reversal the order is FormatProfile_2, FormatProfile_1, FormatProfile_0. Each
            // is added at position 1, so this order decides their placement relative to each
            // other.
            foreach (DynamicCommand menuItem in childrenCommands)
            {
                menuItem.AddCommand(pluginCmdBar, 1);
                string path = StringUtility.Format("{0}.{1}", progId, menuItem.ShortName);

                // Existing keys are overwritten so repeated updates do not throw on Dictionary.Add.
                menus[path] = menuItem;
            }



        }
    }
}
