/*
 * Two value types that carry the settings for building a menu. SsmsMenuDescription holds the
 * values SsmsMenu's constructor takes plus a list of item descriptions, and
 * SsmsMenuItemDescription holds the values AddNewMenuItem takes for one child. As structs they are
 * copied on assignment, but the Image and the item list are references, so copies share them. In a
 * default value, every string, the Image and the list are null.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    /// <summary>
    /// NodeType is what SsmsNodeSelectedEventArgs compares with the selected node's type to sort
    /// menus into compatible and incompatible.
    /// </summary>
    public struct SsmsMenuDescription
    {
        #region Private members

        private string m_Name;
        private string m_Text;
        private Image m_Image;
        private bool m_BreakBefore;
        private string m_Shortcut;
        private string m_NodeType;
        /// <summary>
        /// Null by default. It must be assigned a list before item descriptions can be added.
        /// </summary>
        private List<SsmsMenuItemDescription> m_MenuItemDescriptions;

        #endregion

        #region Properties

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        public bool BreakBefore
        {
            get { return m_BreakBefore; }
            set { m_BreakBefore = value; }
        }

        public string Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; }
        }

        public string NodeType
        {
            get { return m_NodeType; }
            set { m_NodeType = value; }
        }

        /// <summary>
        /// The getter returns the list itself, so adding to it through any copy of the struct
        /// changes the list all copies share.
        /// </summary>
        public List<SsmsMenuItemDescription> MenuItemDescriptions
        {
            get { return m_MenuItemDescriptions; }
            set { m_MenuItemDescriptions = value; }
        }

        #endregion
    }

    /// <summary>
    /// Has no NodeType. SsmsMenu.AddMenuItem gives each item the node type of its menu.
    /// </summary>
    public struct SsmsMenuItemDescription
    {
        #region Private members

        private string m_Name;
        private string m_Text;
        private bool m_BreakBefore;
        private string m_Shortcut;
        private Image m_Image;

        #endregion

        #region Properties

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        public bool BreakBefore
        {
            get { return m_BreakBefore; }
            set { m_BreakBefore = value; }
        }

        /// <summary>
        /// Shortcut text is shown next to the item and is not bound to keys.
        /// </summary>
        public string Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; }
        }

        #endregion
    }
}
