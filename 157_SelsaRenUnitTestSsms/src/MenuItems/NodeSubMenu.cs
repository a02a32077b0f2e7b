/*
 * Wraps an SsmsMenuItemDescription as an entry on MENU_ID: its Name becomes the command name and
 * its Text the caption. Each description therefore needs a distinct Name, because registration
 * deletes any command already stored under that name.
 */
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    internal class NodeSubMenu : AddInMenuItemBase
    {
        private readonly string m_shortName;
        private readonly string m_buttonText;

        #region Overrides of AddInMenuItemBase

        public override string ShortName => m_shortName;

        public override string ButtonText => m_buttonText;

        public override string ToolTip => string.Empty;

        public override int Bitmap => 0;

        public override object[] Bindings => null;

        public override string MenuName => MENU_ID;

        #endregion Overrides of AddInMenuItemBase

        public NodeSubMenu(DTE2 ssmsCommandTarget, AddIn addIn, Ssms.SsmsLibrary.SsmsMenuItemDescription menuItem)
            : base(ssmsCommandTarget, addIn)
        {
            // Overwritten by BreakBefore below, so the description decides whether a separator is
            // drawn.
            SeparatorMenu = true;

            m_shortName = menuItem.Name;
            m_buttonText = menuItem.Text;
            SeparatorMenu = menuItem.BreakBefore;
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
