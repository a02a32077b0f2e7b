/*
 * Holds the settings of one Object Explorer menu as a mutable value type: name, text, image,
 * separator flag, shortcut and node type. These are the same values the SsmsMenu constructor
 * takes, together with descriptions of the menu's items.
 */
namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    using System.Collections.Generic;
    using System.Drawing;

    using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
    using System.Windows.Forms;
    
    /// <summary>
    /// Description of menu item in object explorer
    /// </summary>
    public struct SsmsMenuDescription
    {
        /// <summary>
        /// This is null in a default instance until assigned. Because List is a reference type,
        /// copies of the struct share one list.
        /// </summary>
        public List<SsmsMenuItemDescription> MenuItemDescriptions;

        private string m_Name;
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private string m_Text;
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        private Image m_Image;
        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        private bool m_BreakBefore;
        public bool BreakBefore
        {
            get { return m_BreakBefore; }
            set { m_BreakBefore = value; }
        }

        /// <summary>
        /// Defaults to Shortcut.None, the zero value, when it is not set.
        /// </summary>
        private Shortcut m_Shortcut;
        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; }
        }

        private string m_NodeType;
        public string NodeType
        {
            get { return m_NodeType; }
            set { m_NodeType = value; }
        }
    }
}
