/*
 * Builds the popup that copies SQL code as client code: the parent item carries no binding, and
 * UpdateChildrenCommands rebuilds its children from the language templates held by CopySqlCode.
 * Each rebuild deletes the children made by the previous call and creates one command per language
 * plus a final entry for customizing templates. It then adds them to the hosting command bar and
 * records each one in the shared menus dictionary under its progId-qualified name.
 */
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.Refactor.Helpers;
using SelsaRen.Refactor.Properties;
using SelsaRen.Common.Formatting.ClientCode;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    public class CopyCodeAsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Holds the children created by the last UpdateChildrenCommands call so the next call can
        /// delete them first.
        /// </summary>
        private readonly List<DynamicCommand> m_childrenCommands = new List<DynamicCommand>();

        public CopyCodeAsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            CustomIcon = Graphics.RefactorCopyCodeAs;
            PopupMenu = true;
        }

        public override string ShortName
        {
            get { return "CopyCode"; }
        }

        public override string ButtonText
        {
            get { return "&Copy code as"; }
        }

        public override string ToolTip
        {
            get { return "Copy SQL code as client code in predefined language"; }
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

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Refactor"; }
        }

        /// <summary>
        /// Updates menu with available language templates
        /// </summary>
        /// 
        /// <param name="menus">Collection of menu items</param>
        /// <param name="progId">Programm Id</param>
        /// <param name="pluginCmdBar">Hosting command bar</param>
        public void UpdateChildrenCommands(Dictionary<string, AddInMenuItemBase> menus, string progId, CommandBar pluginCmdBar)
        {
            foreach (DynamicCommand menuItemBase in m_childrenCommands)
            {
                menuItemBase.DeleteCommand();
            }

            m_childrenCommands.Clear();

            // Numbers the language commands by list position, so the first template becomes
            // CopyCodeLang_0, the second CopyCodeLang_1, and so on; names follow order, not
            // template name.
            int i = 0;

            foreach (LanguageSettings ls in CopySqlCode.Instance.LangSettingList)
            {
                DynamicCommand dc = new DynamicCommand(ApplicationObject, AddInInstance);
                dc.ParentPopup = this;
                dc.InitializeCommand(StringUtility.Format("CopyCodeLang_{0}", i), ls.Name, ls.Name, 0, null);

                m_childrenCommands.Add(dc);
                i++;
            }

            // The customize entry is created after all languages, so it is last in the list until
            // the reversal below.
            DynamicCommand dcn = new DynamicCommand(ApplicationObject, AddInInstance);
            dcn.ParentPopup = this;
            dcn.SeparatorMenu = true;
            dcn.InitializeCommand("CopyCodeTemplates", "Customize languages", "Customize client code language templates", 0, null);
            dcn.CustomIcon = Graphics.RefactorCustomizeLanguages;

            m_childrenCommands.Add(dcn);

            // Add menus and register commands
            m_childrenCommands.Reverse();
            // With two languages the reversed list is CopyCodeTemplates, CopyCodeLang_1,
            // CopyCodeLang_0. Each is added at the same position 1, so this order decides their
            // placement relative to each other.
            foreach (DynamicCommand menuItem in m_childrenCommands)
            {
                menuItem.AddCommand(pluginCmdBar, 1);
                string path = StringUtility.Format("{0}.{1}", progId, menuItem.ShortName);

                // Overwrites an earlier registration for a path so repeated updates do not throw.
                menus[path] = menuItem;
            }
        }
    }
}
