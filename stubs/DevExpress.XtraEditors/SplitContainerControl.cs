// Stand-in for the DevExpress SplitContainerControl (XtraEditors, not served by NuGet): a SplitContainer whose two panels hold the controls
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public class SplitGroupPanel : Panel
    {
        public bool ShowCaption { get; set; }
        public new Controls.BorderStyles BorderStyle { get; set; }
        public int MinSize { get; set; }
    }

    public class SplitContainerControl : SplitContainer, System.ComponentModel.ISupportInitialize
    {
        private readonly SplitGroupPanel m_panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
        private readonly SplitGroupPanel m_panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };

        /// <summary>Each side shows a group panel that fills it; the controls of a side go into its panel.</summary>
        public SplitContainerControl()
        {
            base.Panel1.Controls.Add(m_panel1);
            base.Panel2.Controls.Add(m_panel2);
        }

        public new SplitGroupPanel Panel1 => m_panel1;
        public new SplitGroupPanel Panel2 => m_panel2;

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
