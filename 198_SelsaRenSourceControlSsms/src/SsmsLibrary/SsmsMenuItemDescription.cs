/*
 * Plain data holder for one menu item, with child descriptions that SsmsMenuItem converts
 * recursively when IsPopup is set.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// Description of a menu item
    /// </summary>
    public class SsmsMenuItemDescription
    {
        #region Properties
        public string Name { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public bool BreakBefore { get; set; }
        public string Shortcut { get; set; }
        public bool IsPopup { get; set; }
        public bool IsEnabled { get { return m_isEnabled; } set { m_isEnabled = value; } }
        public List<SsmsMenuItemDescription> Children { get; set; }
        #endregion

        /// <summary>
        /// Starts true, so an item is enabled unless IsEnabled is set to false.
        /// </summary>
        private bool m_isEnabled = true;
    }
}
