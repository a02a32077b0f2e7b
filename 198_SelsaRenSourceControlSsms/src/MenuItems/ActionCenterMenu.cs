/*
 * Menu item for the action center command with a fixed keyboard shortcut, placed through
 * AddInMenuItemBase on the command bar named by MenuName.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControlTool;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    internal class ActionCenterMenu : AddInMenuItemBase
    {
        internal const string COMMAND = "ActionCenter";

        private readonly bool m_isShortcut;
        private readonly string m_shortcutText = string.Empty;
        private readonly string m_globalScope;

        /// <summary>
        /// bindingLocalized is the binding scope that Bindings joins to the shortcut text.
        /// </summary>
        internal ActionCenterMenu(DTE2 appObject, AddIn addinInstance, string bindingLocalized): base(appObject, addinInstance)
        {
            m_isShortcut = true;
            m_shortcutText = "Ctrl+Shift+Alt+A";
                               
            m_globalScope = bindingLocalized;

            CustomIcon = Resource.ACTION_CENTER;
            SeparatorMenu = false;
        }
        
        public override string ShortName { get { return COMMAND; } }

        /// <summary>
        /// Action center menu item text.
        /// </summary>
        public override string ButtonText { get { return "Action center"; } }

        public override string ToolTip { get { return "Show Action center"; } }

        /// <summary>
        /// This is not the source control popup name, so AddCommand looks up a command bar with
        /// this name and inserts the button at position 1.
        /// </summary>
        public override string MenuName { get { return "SelsaRen Toolbar"; } }
        public override int Bitmap { get { return 0; } }

        public override Object[] Bindings
        {
            get
            {
                // With the constructor's values this yields one entry: a scope "Global" gives
                // "Global::Ctrl+Shift+Alt+A". A null result means no binding is assigned.
                if (m_isShortcut && m_shortcutText != string.Empty)
                    return new Object[] { m_globalScope + "::" + m_shortcutText };
                return null;
            }
        }

        public override void Exec() { }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}
