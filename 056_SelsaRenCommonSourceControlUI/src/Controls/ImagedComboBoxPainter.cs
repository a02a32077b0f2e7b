/*
 * Paints the glyph part of an imaged combo box editor: it can first fill the background behind the
 * glyph, then draws the glyph itself only when there is an image and its bounds are non-empty and
 * pass the base class's CheckRectangle test.
 */
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Represents the Imaged ComboBox Painter.
    /// </summary>
    public class ImagedComboBoxPainter : ImageComboBoxEditPainter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Common.SourceControl.UI.Controls.ImagedComboBoxPainter"/> class.
        /// </summary>
        public ImagedComboBoxPainter()
        {
        }

        /// <summary>
        /// Draws the glyph.
        /// </summary>
        /// <param name="info">The info.</param>
        protected override void DrawGlyph(ControlGraphicsInfoArgs info)
        {
            var edit = info.ViewInfo as ButtonEditViewInfo;
            if (edit.FillBackground)
            {
                // The fill runs from the client area's left edge to the glyph's right edge, at
                // full client height; e.g. ClientRect.X 2, GlyphBounds.X 4 and width 16 give a
                // width of 4 - 2 + 16 = 18.
                Size partialPaintGlyphButtonRectangle = new Size(edit.GlyphBounds.X - edit.ClientRect.Location.X + edit.GlyphBounds.Width, edit.ClientRect.Height);
                Rectangle partialPaintGlyphButton = new Rectangle(edit.ClientRect.Location, partialPaintGlyphButtonRectangle);
                info.Cache.Paint.FillRectangle(info.Graphics, edit.PaintAppearance.GetBackBrush(info.Cache), partialPaintGlyphButton);
            }

            if (!edit.GlyphBounds.IsEmpty && edit.IsExistImage && CheckRectangle(edit.ClientRect, edit.GlyphBounds))
            {
                DrawGlyphCore(info, edit);
            }
        }
    }
}
