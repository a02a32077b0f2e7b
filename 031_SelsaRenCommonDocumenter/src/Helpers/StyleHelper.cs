/*
 * Keeps a fixed set of formatting presets and copies formatting between a StyleDefinition and an
 * Aspose.Words DocumentBuilder's font, paragraph, cell and row settings. The constructor fills the
 * preset table once. The instance SetStyle looks a preset up by StyleTypes and hands it to the
 * static SetStyle, which applies font, then paragraph, then cell and row formatting to the
 * builder. GetStyleDefintion works the other way: it reads the builder's current formatting into a
 * new StyleDefinition that can later be reapplied through the static SetStyle. Null booleans,
 * empty font names and colors, font sizes of zero or less and negative paddings leave the
 * builder's current value as it is.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Words;
using Aspose.Words.Tables;

#endregion

namespace SelsaRen.Common.Documenter.Helpers
{
    internal class StyleHelper
    {
        /// <summary>
        /// Presets keyed by StyleTypes. Add throws on a repeated key, so each type is registered
        /// once, and a type that is never added here makes the instance SetStyle throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly SortedDictionary<StyleTypes, StyleDefinition> styles = new SortedDictionary<StyleTypes, StyleDefinition>();

        public StyleHelper()
        {
            // The two heading presets share one color and differ in size and space before: Header
            // uses 12 pt text with 12 pt before, and SecondaryHeader uses 10 pt with 10 pt before,
            // both with 3 pt after.
            var style = new StyleDefinition
                        {
                            FontName = "Segoe UI",
                            FontSize = 12F,
                            FontColor = Color.FromArgb(0x00, 0x33, 0x99),
                            IsBold = false,
                            TopPadding = 12,
                            BottomPadding = 3
                        };
            this.styles.Add(StyleTypes.Header, style);

            style = new StyleDefinition
                    {
                        FontName = "Segoe UI",
                        FontSize = 10F,
                        FontColor = Color.FromArgb(0x00, 0x33, 0x99),
                        IsBold = false,
                        TopPadding = 10,
                        BottomPadding = 3
                    };
            this.styles.Add(StyleTypes.SecondaryHeader, style);

            // Body sets no padding, so its spacing comes from StyleDefinition's defaults, which
            // SetStyleToParagraph applies only when they are not negative.
            style = new StyleDefinition
                    {
                        FontName = "Segoe UI",
                        FontSize = 7F,
                        FontColor = Color.FromArgb(0x00, 0x00, 0x00)
                    };
            this.styles.Add(StyleTypes.Body, style);

            style = new StyleDefinition
                    {
                        FontName = "Segoe UI",
                        FontSize = 9F,
                        FontColor = Color.FromArgb(0x00, 0x00, 0x00),
                        TopPadding = 0,
                        BottomPadding = 0
                    };
            this.styles.Add(StyleTypes.Section, style);

            // Hyperlink differs from Body only in color and single underline. SetStyleToFont
            // always writes Underline, so applying any other preset sets underline back to that
            // preset's own value.
            style = new StyleDefinition
                    {
                        FontName = "Segoe UI",
                        FontSize = 7F,
                        FontColor = Color.FromArgb(0x00, 0x00, 0xFF),
                        Underline = Underline.Single
                    };
            this.styles.Add(StyleTypes.Hyperlink, style);

            // Header-row style for both table kinds in TableGenerator. The four-argument FromArgb
            // takes alpha first, so the background has alpha 0x80 and the font color has alpha 0.
            // Color.IsEmpty is false for any FromArgb result, so both colors are still applied.
            style = new StyleDefinition
                    {
                        BackColor = Color.FromArgb(0x80, 0x2E, 0x73, 0xB4),
                        BottomBorder = true,
                        BorderColor = Color.FromArgb(0xC8, 0xCD, 0xDE),
                        BorderWidth = 1,
                        IsBold = false,
                        FontColor = Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF),
                        TableAlignment = RowAlignment.Left,
                        LeftPadding = 5,
                        RightPadding = 5,
                        TopPadding = 3,
                        BottomPadding = 3,
                        FontSize = 9f,
                        CellVerticalAlignment = CellVerticalAlignment.Center
                    };
            this.styles.Add(StyleTypes.TableCaption, style);

            // Body-row style GenerateTable falls back to when the description's BodyTableStyle is
            // Unknown; it turns the bottom cell border on at width 1 and centers cell content
            // vertically.
            style = new StyleDefinition
            {
                        FontName = "Segoe UI",
                        FontColor = Color.FromArgb(0x00, 0x00, 0x00, 0x00),
                        FontSize =  9F,
                        TableAlignment = RowAlignment.Left,
                        BottomBorder = true,
                        BorderColor = Color.FromArgb(0x2E, 0x73, 0xB4),
                        BorderWidth = 1,
                        LeftPadding = 5,
                        RightPadding = 5,
                        TopPadding = 3,
                        BottomPadding = 3,
                        CellVerticalAlignment = CellVerticalAlignment.Center
                    };
            this.styles.Add(StyleTypes.Table, style);

            // Spacing for the count line and the empty-list text that TableGenerator writes: 5 pt
            // before and none after.
            style = new StyleDefinition
                    {
                        TopPadding = 5,
                        BottomPadding = 0,
                    };
            this.styles.Add(StyleTypes.TotalCounter, style);

            // Body style GeneratePropertyTable falls back to; it uses the same 1 pt bottom border
            // color as TableCaption.
            style = new StyleDefinition
                    {
                        FontName = "Segoe UI",
                        FontSize = 9F,
                        FontColor = Color.FromArgb(0x00, 0x00, 0x00),
                        BottomBorder = true,
                        BorderColor = Color.FromArgb(0xC8, 0xCD, 0xDE),
                        BorderWidth = 1,
                    };
            this.styles.Add(StyleTypes.PropertyTable, style);

            // DdlTable is the only preset for which the instance SetStyle passes
            // doAutoSpacingCorrection as true. It draws left and bottom cell borders over a pale
            // background, with no spacing before or after.
            style = new StyleDefinition
                    {
                        Alignment = ParagraphAlignment.Left,
                        BackColor = Color.FromArgb(0xF7, 0xF7, 0xFF),
                        BottomBorder = true,
                        LeftBorder = true,
                        BorderColor = Color.FromArgb(0xD5, 0xD5, 0xD3),
                        BorderWidth = 1,
                        TopPadding = 0,
                        BottomPadding = 0,
                    };
            this.styles.Add(StyleTypes.DdlTable, style);

            // Centers text horizontally in its paragraph and vertically in its cell, with both
            // side indents at zero.
            style = new StyleDefinition
                    {
                        Alignment = ParagraphAlignment.Center,
                        CellVerticalAlignment = CellVerticalAlignment.Center
                    };
            style.LeftPadding = 0;
            style.RightPadding = 0;
            // These nulls are set after construction, so SetStyleToFont, SetStyleToCellFormat and
            // the inner-border step leave bold, italic and every border as the builder already has
            // them, whatever StyleDefinition defaults to.
            style.IsBold = null;
            style.IsItalic = null;
            style.LeftBorder = null;
            style.RightBorder = null;
            style.TopBorder = null;
            style.BottomBorder = null;
            style.InnerBorder = null;

            this.styles.Add(StyleTypes.VerticalMiddle, style);
        }

        /// <summary>
        /// Snapshots the builder's paragraph, font, cell and row formatting into a new
        /// StyleDefinition, the inverse of the static SetStyle. Order matters for BorderWidth: cell
        /// borders are read first, then a drawn horizontal inner border overwrites the width, so a
        /// 0.5 pt inner border beats a 1 pt bottom border. InnerBorder is read from the horizontal
        /// border only, while SetStyle writes it to both the horizontal and the vertical inner
        /// borders.
        /// </summary>
        internal static StyleDefinition GetStyleDefintion(DocumentBuilder builder)
        {
            var style = new StyleDefinition();
            GetStyleFromParagraph(builder.ParagraphFormat, style);
            GetStyleFromFont(builder.Font, style);
            GetStyleFromCellFormat(builder.CellFormat, style);

            var innerBorder = builder.RowFormat.Borders[BorderType.Horizontal];
            style.InnerBorder = innerBorder.LineStyle != LineStyle.None;
            if (innerBorder.LineStyle != LineStyle.None)
            {
                style.BorderWidth = innerBorder.LineWidth;
            }

            style.Alignment = builder.ParagraphFormat.Alignment;
            style.TableAlignment = builder.RowFormat.Alignment;
            style.CellVerticalAlignment = builder.CellFormat.VerticalAlignment;
            return style;
        }

        /// <summary>
        /// Reads the shading and the four cell borders. One shared BorderWidth keeps the width of
        /// the last drawn side in left, right, top, bottom order, so a 1 pt left border and a 0.5
        /// pt bottom border give 0.5. An undrawn side becomes false rather than null, so reapplying
        /// the snapshot removes that border.
        /// </summary>
        internal static void GetStyleFromCellFormat(CellFormat cellFormat, StyleDefinition style)
        {
            style.BackColor = cellFormat.Shading.BackgroundPatternColor;

            var left = cellFormat.Borders[BorderType.Left];
            style.LeftBorder = left.LineStyle != LineStyle.None;
            if (left.LineStyle != LineStyle.None)
            {
                style.BorderWidth = left.LineWidth;
            }

            var right = cellFormat.Borders[BorderType.Right];
            style.RightBorder = right.LineStyle != LineStyle.None;
            if (right.LineStyle != LineStyle.None)
            {
                style.BorderWidth = right.LineWidth;
            }

            var top = cellFormat.Borders[BorderType.Top];
            style.TopBorder = top.LineStyle != LineStyle.None;
            if (top.LineStyle != LineStyle.None)
            {
                style.BorderWidth = top.LineWidth;
            }

            var bottom = cellFormat.Borders[BorderType.Bottom];
            style.BottomBorder = bottom.LineStyle != LineStyle.None;
            if (bottom.LineStyle != LineStyle.None)
            {
                style.BorderWidth = bottom.LineWidth;
            }
            style.BorderColor = cellFormat.Borders.Color;
        }

        /// <summary>
        /// Looks up the preset and applies it; only DdlTable turns automatic space after paragraphs
        /// off.
        /// </summary>
        internal void SetStyle(DocumentBuilder builder, StyleTypes styleType)
        {
            SetStyle(builder, this.styles[styleType], styleType == StyleTypes.DdlTable);
        }

        /// <summary>
        /// Applies font, then paragraph, then cell formatting, then the row's inner borders and the
        /// alignments. Alignment, TableAlignment and CellVerticalAlignment are written on every
        /// call, unlike the guarded fields, so each call replaces them with the definition's
        /// values.
        /// </summary>
        internal static void SetStyle(DocumentBuilder builder, StyleDefinition style, bool doAutoSpacingCorrection = false)
        {
            SetStyleToFont(builder.Font, style);
            SetStyleToParagraph(builder.ParagraphFormat, style);
            SetStyleToCellFormat(builder.CellFormat, style);

            var innerBorder = builder.RowFormat.Borders[BorderType.Horizontal];
            // A null InnerBorder leaves the row's inner borders untouched. True draws single lines
            // of BorderWidth between both rows and columns; false removes both.
            if (style.InnerBorder.HasValue)
            {
                if (style.InnerBorder.Value)
                {
                    innerBorder.LineStyle = LineStyle.Single;
                    innerBorder.LineWidth = style.BorderWidth;
                }
                else
                {
                    innerBorder.LineStyle = LineStyle.None;
                }

                innerBorder = builder.RowFormat.Borders[BorderType.Vertical];
                if (style.InnerBorder.Value)
                {
                    innerBorder.LineStyle = LineStyle.Single;
                    innerBorder.LineWidth = style.BorderWidth;
                }
                else
                {
                    innerBorder.LineStyle = LineStyle.None;
                }
            }

            builder.ParagraphFormat.Alignment = style.Alignment;
            builder.RowFormat.Alignment = style.TableAlignment;
            builder.CellFormat.VerticalAlignment = style.CellVerticalAlignment;

            // DDL tables get no automatic space after paragraphs
            builder.ParagraphFormat.SpaceAfterAuto = !doAutoSpacingCorrection;
        }

        /// <summary>
        /// An empty BackColor clears the shading rather than keeping it, so a preset without a
        /// background removes one set by an earlier style. Each side border changes only when its
        /// flag has a value, and every drawn side uses the one shared BorderWidth.
        /// </summary>
        internal static void SetStyleToCellFormat(CellFormat cellFormat, StyleDefinition style)
        {
            if (!style.BackColor.IsEmpty)
            {
                cellFormat.Shading.BackgroundPatternColor = style.BackColor;
                // TextureNone means no pattern is drawn over the background color.
                cellFormat.Shading.Texture = TextureIndex.TextureNone;
            }
            else
            {
                cellFormat.Shading.ClearFormatting();
            }

            if (style.LeftBorder.HasValue)
            {
                var left = cellFormat.Borders[BorderType.Left];
                if (style.LeftBorder.Value)
                {
                    left.LineStyle = LineStyle.Single;
                    left.LineWidth = style.BorderWidth;
                }
                else
                {
                    left.LineStyle = LineStyle.None;
                }
            }

            if (style.RightBorder.HasValue)
            {
                var right = cellFormat.Borders[BorderType.Right];
                if (style.RightBorder.Value)
                {
                    right.LineStyle = LineStyle.Single;
                    right.LineWidth = style.BorderWidth;
                }
                else
                {
                    right.LineStyle = LineStyle.None;
                }
            }

            if (style.TopBorder.HasValue)
            {
                var top = cellFormat.Borders[BorderType.Top];
                if (style.TopBorder.Value)
                {
                    top.LineStyle = LineStyle.Single;
                    top.LineWidth = style.BorderWidth;
                }
                else
                {
                    top.LineStyle = LineStyle.None;
                }
            }

            if (style.BottomBorder.HasValue)
            {
                var bottom = cellFormat.Borders[BorderType.Bottom];
                if (style.BottomBorder.Value)
                {
                    bottom.LineStyle = LineStyle.Single;
                    bottom.LineWidth = style.BorderWidth;
                }
                else
                {
                    bottom.LineStyle = LineStyle.None;
                }
            }

            // An empty BorderColor keeps the builder's current border color.
            if (!style.BorderColor.IsEmpty)
            {
                cellFormat.Borders.Color = style.BorderColor;
            }
        }

        /// <summary>
        /// Every value read here is set, so reapplying the snapshot writes bold and italic
        /// explicitly instead of skipping them.
        /// </summary>
        private static void GetStyleFromFont(Aspose.Words.Font font, StyleDefinition style)
        {
            style.FontName = font.Name;
            style.FontSize = font.Size;
            style.FontColor = font.Color;
            style.IsBold = font.Bold;
            style.IsItalic = font.Italic;
            style.Underline = font.Underline;
        }

        /// <summary>
        /// Under the Multiple rule Aspose gives LineSpacing in points, with 12 points per line, so
        /// dividing by 12 stores a line multiple: 18 pt becomes 1.5. SetStyleToParagraph multiplies
        /// it back. Under any other rule the style's LineSpacing is not touched, and the indents
        /// are stored as left and right padding.
        /// </summary>
        private static void GetStyleFromParagraph(ParagraphFormat paragraphFormat, StyleDefinition style)
        {
            style.LineSpacingRule = paragraphFormat.LineSpacingRule;

            if (paragraphFormat.LineSpacingRule == LineSpacingRule.Multiple)
            {
                style.LineSpacing = paragraphFormat.LineSpacing / 12;
            }

            style.TopPadding = paragraphFormat.SpaceBefore;
            style.BottomPadding = paragraphFormat.SpaceAfter;
            style.LeftPadding = paragraphFormat.LeftIndent;
            style.RightPadding = paragraphFormat.RightIndent;
        }

        /// <summary>
        /// Skips empty names, sizes of zero or less and empty colors, but always writes Underline.
        /// </summary>
        private static void SetStyleToFont(Aspose.Words.Font font, StyleDefinition style)
        {
            if (!string.IsNullOrEmpty(style.FontName))
            {
                font.Name = style.FontName;
            }

            if (style.FontSize > 0)
            {
                font.Size = style.FontSize;
            }

            if (!style.FontColor.IsEmpty)
            {
                font.Color = style.FontColor;
            }

            if (style.IsBold.HasValue)
            {
                font.Bold = style.IsBold.Value;
            }

            if (style.IsItalic.HasValue)
            {
                font.Italic = style.IsItalic.Value;
            }

            font.Underline = style.Underline;
        }

        /// <summary>
        /// The rule is always written, but LineSpacing only under Multiple, where a multiple of 1.5
        /// becomes 18 pt. A negative padding leaves the matching spacing or indent unchanged, while
        /// zero sets it to zero.
        /// </summary>
        private static void SetStyleToParagraph(ParagraphFormat paragraphFormat, StyleDefinition style)
        {
            paragraphFormat.LineSpacingRule = style.LineSpacingRule;

            if (paragraphFormat.LineSpacingRule == LineSpacingRule.Multiple)
            {
                paragraphFormat.LineSpacing = style.LineSpacing * 12;
            }

            if (style.TopPadding >= 0.0)
            {
                paragraphFormat.SpaceBefore = style.TopPadding;
            }
            if (style.BottomPadding >= 0.0)
            {
                paragraphFormat.SpaceAfter = style.BottomPadding;
            }
            if (style.LeftPadding >= 0.0)
            {
                paragraphFormat.LeftIndent = style.LeftPadding;
            }
            if (style.RightPadding >= 0.0)
            {
                paragraphFormat.RightIndent = style.RightPadding;
            }
        }
    }
}
