/*
 * Defines the Action center command on the SelsaRen Toolbar menu, with its own
 * Resource.ACTION_CENTER icon and no separator. The constructor keeps the localized binding scope
 * and the shortcut text. Bindings joins them into a single key binding only when the item is
 * flagged as a shortcut and the text is not empty; otherwise it returns null. The item reports
 * itself visible for every hierarchy item.
 */
using EnvDTE80;
using EnvDTE;
using SelsaRen.SourceControl.Ssms.MenuItems;
using SelsaRen.SourceControl.Ssms.Properties;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public class ActionCenterMenu:AddInMenuItemBase
    {
        private readonly bool m_isShortcut;
        /// <summary>
        /// Starts empty, but the constructor always overwrites it with the shortcut argument.
        /// </summary>
        private readonly string m_shortcutText = string.Empty;
        private readonly string m_globalScope;
        public const string COMMAND = "ActionCenter";

        internal ActionCenterMenu(DTE2 appObject, AddIn addinInstance, string bindingLocalized, bool isShortcut, string shortcut)
            : base(appObject, addinInstance)
        {
            m_isShortcut = isShortcut;
            m_shortcutText = shortcut;
            m_globalScope = bindingLocalized;
            CustomIcon = Resource.ACTION_CENTER;
            SeparatorMenu = false;
        }
 
        public override string ShortName
        {
            get { return COMMAND; }
        }

        public override string ButtonText
        {
            get { return "Action center..."; }
        }

        public override string ToolTip
        {
            get { return "Show Action center"; }
        }

        public override string MenuName
        {
            get { return "SelsaRen Toolbar"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get
            {
                // Builds the Visual Studio Scope::Keys binding form; for example, scope "Global"
                // and shortcut "Ctrl+Shift+A" give "Global::Ctrl+Shift+A".
                if (m_isShortcut && m_shortcutText != string.Empty)
                {
                    return new object[]
                        {
                           string.Format("{0}::{1}", m_globalScope, m_shortcutText)
                        };
                }
                else
                {
                    return null;
                }
            }
        }

        public override void Exec()
        {
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
    }
}
