// Stand-in for the DevExpress SplitContainerControl (XtraEditors, not served by NuGet): a SplitContainer whose two panels hold the controls
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    /// <summary>A side of the split container: a panel filling the SplitContainer's own panel on that side.</summary>
    public class SplitGroupPanel : Panel
    {
        private readonly SplitContainer m_owner;
        private readonly bool m_first;

        public SplitGroupPanel() { }

        internal SplitGroupPanel(SplitContainer owner, bool first)
        {
            m_owner = owner;
            m_first = first;
            Dock = DockStyle.Fill;
        }

        public bool ShowCaption { get; set; }
        public new Controls.BorderStyles BorderStyle { get; set; }

        public int MinSize
        {
            get => m_owner == null ? 0 : m_first ? m_owner.Panel1MinSize : m_owner.Panel2MinSize;
            set
            {
                if (m_owner == null)
                    return;
                if (m_first)
                    m_owner.Panel1MinSize = value;
                else
                    m_owner.Panel2MinSize = value;
            }
        }
    }

    public class SplitContainerControl : SplitContainer, System.ComponentModel.ISupportInitialize
    {
        private SplitGroupPanel m_panel1;
        private SplitGroupPanel m_panel2;

        public new SplitGroupPanel Panel1 => m_panel1 ?? (m_panel1 = AddSide(base.Panel1, true));

        /// <summary>Which sides show: one side alone collapses the other.</summary>
        public SplitPanelVisibility PanelVisibility
        {
            get { return Panel1Collapsed ? SplitPanelVisibility.Panel2 : Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; }
            set
            {
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }
        public new SplitGroupPanel Panel2 => m_panel2 ?? (m_panel2 = AddSide(base.Panel2, false));

        private SplitGroupPanel AddSide(SplitterPanel side, bool first)
        {
            var panel = new SplitGroupPanel(this, first);
            side.Controls.Add(panel);
            return panel;
        }

        public bool Horizontal
        {
            get => Orientation == Orientation.Vertical;
            set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
        }

        public int SplitterPosition
        {
            get => SplitterDistance;
            set { if (value > 0) SplitterDistance = value; }
        }

        public SplitFixedPanel FixedPanel2 { get; set; }
        public new SplitFixedPanel FixedPanel { get; set; }
        public bool IsSplitterFixed2 { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
