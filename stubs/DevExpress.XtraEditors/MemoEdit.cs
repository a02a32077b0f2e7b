// Stand-in for the DevExpress MemoEdit editor (XtraEditors, not served by NuGet): a multi-line TextEdit
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars m_scrollBars = ScrollBars.Vertical;
        public ScrollBars ScrollBars { get { return m_scrollBars; } set { m_scrollBars = value; Changed?.Invoke(); } }
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit())
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            AcceptsReturn = true;
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        /// <summary>The sizes of the editor's parts, from which the height its text needs is worked out.</summary>
        public ViewInfo.MemoEditViewInfo GetViewInfo() => new ViewInfo.MemoEditViewInfo(this);

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ScrollBars = Properties.ScrollBars;
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>A view info whose height follows its content at a width.</summary>
    public interface IHeightAdaptable
    {
        int CalcHeight(DevExpress.Utils.Drawing.GraphicsCache cache, int width);
    }

    public class MemoEditViewInfo : IHeightAdaptable
    {
        private readonly MemoEdit m_edit;

        public MemoEditViewInfo(MemoEdit edit) { m_edit = edit; }

        public System.Drawing.Rectangle ClientRect => m_edit.ClientRectangle;
        public System.Drawing.Rectangle MaskBoxRect => m_edit.ClientRectangle;
        public BorderPainter BorderPainter { get; } = new BorderPainter();
        /// <summary>The editor's appearance: its font.</summary>
        public DevExpress.Utils.AppearanceObject Appearance => new DevExpress.Utils.AppearanceObject(m_edit);

        /// <summary>The height the editor's text takes when wrapped at the width.</summary>
        public int CalcHeight(DevExpress.Utils.Drawing.GraphicsCache cache, int width)
        {
            var size = TextRenderer.MeasureText(cache.Graphics, m_edit.Text.Length == 0 ? " " : m_edit.Text, m_edit.Font,
                new System.Drawing.Size(System.Math.Max(1, width), int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            return size.Height;
        }
    }

    public class BorderPainter
    {
        /// <summary>The bounds of the whole editor around a client area: one pixel of border on each side.</summary>
        public System.Drawing.Rectangle CalcBoundsByClientRectangle(DevExpress.Utils.Drawing.ObjectInfoArgs e)
        {
            var r = e.Bounds;
            r.Inflate(1, 1);
            return r;
        }
    }
}
