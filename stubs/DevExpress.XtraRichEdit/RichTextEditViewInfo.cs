// Stand-in for the DevExpress rich text cell view info and painter (XtraRichEdit, not served by NuGet): the text of a rich text (HTML) value drawn as plain text in its bounds
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>A rich text value laid out in a cell: its text (tags removed, entities decoded) and bounds.</summary>
    public class RichTextEditViewInfo
    {
        public RichTextEditViewInfo(RepositoryItemRichTextEdit item)
        {
            Item = item;
        }

        public RepositoryItemRichTextEdit Item { get; }
        public string Text { get; private set; } = string.Empty;
        public Rectangle Bounds { get; private set; }
        public Font Font { get; private set; } = Control.DefaultFont;

        public void LoadText(string text)
        {
            string plain = System.Text.RegularExpressions.Regex.Replace(text ?? string.Empty, @"<br\s*/?>|</p>|</div>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            plain = System.Text.RegularExpressions.Regex.Replace(plain, "<[^>]*>", string.Empty);
            Text = System.Net.WebUtility.HtmlDecode(plain);
        }

        public void UpdatePaintAppearance() { }

        public void CalcViewInfo(Graphics graphics, MouseButtons buttons, Point mousePosition, Rectangle bounds)
        {
            Bounds = bounds;
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public static class RichTextEditPainter
    {
        public static void DrawRTF(DevExpress.XtraEditors.ViewInfo.RichTextEditViewInfo viewInfo, GraphicsCache cache)
        {
            TextRenderer.DrawText(cache.Graphics, viewInfo.Text, viewInfo.Font, viewInfo.Bounds, SystemColors.WindowText, TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top);
        }
    }
}
