// Stand-in for the DevExpress SplitContainerControl (XtraEditors, not served by NuGet): a SplitContainer whose two panels hold the controls
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public class SplitGroupPanel : Panel
    {
        public bool ShowCaption { get; set; }
    }

    public class SplitContainerControl : SplitContainer, System.ComponentModel.ISupportInitialize
    {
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
