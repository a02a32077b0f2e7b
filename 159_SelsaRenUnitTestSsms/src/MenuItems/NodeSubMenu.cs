/*
 * Defines a data-driven add-in menu entry whose short name, caption and group break come from an
 * SsmsMenuItemDescription, so one class serves many items. The base class registers it under
 * MENU_ID like the fixed items.
 */
using SelsaRen.UnitTest.Ssms.SsmsLibrary;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    internal class NodeSubMenu : AddInMenuItemBase
    {
        private readonly string m_shortName;
        private readonly string m_buttonText;

        #region Class properties

        public override string ShortName
        {
            get
            {
                return m_shortName;
            }
        }

        public override string ButtonText
        {
            get
            {
                return m_buttonText;
            }
        }

        public override string ToolTip
        {
            get
            {
                return string.Empty;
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
                return null;
            }
        }

        public override string MenuName
        {
            get
            {
                return MENU_ID;
            }
        }
        #endregion

        /// <summary>
        /// Takes the DTE2 and AddIn objects directly, not a command target.
        /// </summary>
        public NodeSubMenu(DTE2 ssmsCommandTarget, AddIn addIn, SsmsMenuItemDescription menuItem)
            : base(ssmsCommandTarget, addIn)
        {
            SeparatorMenu = true;
            // The name must be unique among items because it forms FullName; with a duplicate, the
            // later registration deletes the earlier command.
            m_shortName = menuItem.Name;
            m_buttonText = menuItem.Text;
            // Replaces the true set above, so the description alone decides whether the item
            // starts a new group.
            SeparatorMenu = menuItem.BreakBefore;
        }

        #region Public members

        public override void Exec()
        {
        }

        #region Can display command virtual members
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }
        #endregion
        #endregion
    }
}
