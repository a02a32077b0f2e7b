using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// This class is used only for serialization/deserialization of menu (from build in XML)
    /// </summary>
    public class SsmsMenuDescription
    {
        #region properties

        /// <summary>
        /// Returns Menu name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Retuns Text written in menu
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Returns image from root menu item
        /// </summary>
        public Image Image { get; set; }
        /// <summary>
        /// Returns BreakBefore flag of root item
        /// </summary>
        public bool BreakBefore { get; set; }
        /// <summary>
        /// Returns shortcut from menu
        /// </summary>
        public string Shortcut { get; set; }
        /// <summary>
        /// Returns NodeType of menu
        /// </summary>
        public string NodeType { get; set; }
        /// <summary>
        /// Returns List of submenu items
        /// </summary>
        public List<SsmsMenuItemDescription> MenuItemDescriptions { get; set; }

        /// <summary>
        /// Defaults to true, so descriptions with no enabled flag give enabled menus.
        /// </summary>
        private bool m_isEnabled = true;
        /// <summary>
        /// returns enabled status
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return m_isEnabled;
            }
            set
            {
                m_isEnabled = value;
            }
        }

        #endregion
    }
}
