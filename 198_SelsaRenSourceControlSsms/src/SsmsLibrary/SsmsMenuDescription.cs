/*
 * Plain data holder for a whole menu: its name, text, image, separator and shortcut settings, node
 * type and item descriptions.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// A complete description of a menu structure
    /// </summary>
    public class SsmsMenuDescription
    {
        #region Properties
        public string Name { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public bool BreakBefore { get; set; }
        public string Shortcut { get; set; }
        public string NodeType { get; set; }
        public List<SsmsMenuItemDescription> MenuItemDescriptions { get; set; }
        public bool IsEnabled { get { return m_isEnabled; } set { m_isEnabled = value; } }
        #endregion
        /// <summary>
        /// Starts true, so a description that never sets IsEnabled describes an enabled menu.
        /// </summary>
        private bool m_isEnabled = true;
    }
}
