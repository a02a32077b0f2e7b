// Stand-in for the DevExpress XtraEditors panel: a plain WinForms Panel with the DevExpress border setting.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public new Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance => m_appearance ?? (m_appearance = new DevExpress.Utils.AppearanceObject(this));
        private DevExpress.Utils.AppearanceObject m_appearance;
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>Kept as set: the panel scrolls as WinForms' Panel does.</summary>
        public bool AlwaysScrollActiveControlIntoView { get; set; }
    }
}
