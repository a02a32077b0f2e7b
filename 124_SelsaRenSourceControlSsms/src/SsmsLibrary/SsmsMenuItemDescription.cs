using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// This class is used only for deserialization (build in XML code)
    /// </summary>
    public class SsmsMenuItemDescription
    {
        #region properties

        /// <summary>
        /// Returns name of menu item
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Returns menu text
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Returns Image used for menu item
        /// </summary>
        public Image Image { get; set; }
        /// <summary>
        /// Returns BreakBefore
        /// </summary>
        public bool BreakBefore { get; set; }
        /// <summary>
        /// Returns shortcut
        /// </summary>
        public string Shortcut { get; set; }
        /// <summary>
        /// Returns if this menu is popup or item
        /// </summary>
        public bool IsPopup { get; set; }

        /// <summary>
        /// Defaults to true so that items with no enabled flag are enabled.
        /// </summary>
        private bool m_isEnabled = true;
        /// <summary>
        /// returns enabled status
        /// </summary>
        public bool IsEnabled {
            get
            {
                return m_isEnabled;
            }
            set
            {
                m_isEnabled = value;
            }
        }
        /// <summary>
        /// Returns children of menu
        /// </summary>
        public List<SsmsMenuItemDescription> Children { get; set; }

        #endregion
    }
}
