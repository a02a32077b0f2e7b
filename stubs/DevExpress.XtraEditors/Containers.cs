// Stand-in for the DevExpress container controls the diff engine's option panels use: a group box, a scrollable panel and a spin editor, on their WinForms counterparts.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A captioned group of controls, on GroupBox.</summary>
    public class GroupControl : GroupBox, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>NoBorder draws the group without its frame (as a plain panel would).</summary>
        public BorderStyles BorderStyle { get; set; }

        /// <summary>False hides the caption: Text keeps the caption and the box shows none.</summary>
        public bool ShowCaption
        {
            get { return m_showCaption; }
            set { m_showCaption = value; base.Text = value ? m_caption : string.Empty; }
        }

        public override string Text
        {
            get { return m_caption; }
            set { m_caption = value; base.Text = m_showCaption ? value : string.Empty; }
        }

        private bool m_showCaption = true;
        private string m_caption = string.Empty;
    }

    /// <summary>A panel that scrolls its content, on Panel with automatic scrolling.</summary>
    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    /// <summary>A numeric editor with up/down buttons, on NumericUpDown.</summary>
    public partial class SpinEdit : NumericUpDown
    {
    }
}
