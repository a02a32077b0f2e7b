/*
 * Draws the rows of a table-like node, one column per row, each 20 scaled units below the last.
 * Before drawing it can move primary keys to the top of the caller's list. It picks brush colors
 * from the current theme, the dimmed state and the option settings, and may draw a header
 * separator line. For each column it draws, depending on options, a key icon, a PK/PFK/FK/AK tag,
 * the nullable text, the name and the data type. The list is then restored to its earlier order.
 * The returned point lies 10 scaled units inside the right edge, at the Y just below the last row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.UI;
using DependencyExplorer.Model.Database_Model;
using Svg;
using yWorks.Annotations;
using yWorks.Geometry;
using yWorks.Graph;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Draws icons and lines
    /// </summary>
    public static class DrawShowColumnsTable
    {
        /// <summary>
        /// Draws the columns.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="graphics">The graphics.</param>
        /// <param name="nodeStyle">The node style.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="imagePosition">The image position.</param>
        /// <param name="maxLenghtOfColumns">The maximum lenght of columns.</param>
        /// <param name="startX">The start x.</param>
        /// <param name="format">The format.</param>
        /// <param name="nodeData">The data</param>
        public static PointF DrawColumns([NotNull] INode node, [NotNull] Graphics graphics, NodeStyle nodeStyle,
            IList<ColumnModel> columns, Point imagePosition, float maxLenghtOfColumns, float startX,
            StringFormat format, NodeStaticData nodeData = null)
        {

            // Settings are read once per call. themeOption is "_inv" for the dark theme and is
            // added to the end of every icon key looked up in nodeData.SvgDictionaryImages.
            bool isStyleClassic = AppSettings.Instance.SelectedStyle == (int)Classes.ToolStripSelectedStyle.Classic;
            bool isKeySeparatorOptionSet = AppSettings.Instance.OptionsSettings.KeyPKSeparator;
            bool isColumnKey = AppSettings.Instance.OptionsSettings.ColumnKey;
            string themeOption = AppSettings.Instance.SelectedTheme == Theme.Dark ? "_inv" : "";

            IRectangle nodeLayout = node.Layout;

            // The brushes start transparent and get their real colors from SetBrushes. Their order
            // in the array below must match the order of the color arrays built for the dimmed and
            // normal cases.
            SolidBrush brushKey = new SolidBrush(Color.Transparent);
            SolidBrush brushFkKey = new SolidBrush(Color.Transparent);
            SolidBrush brushPkFkKey = new SolidBrush(Color.Transparent);
            SolidBrush brushAkKey = new SolidBrush(Color.Transparent);
            SolidBrush brushNullKey = new SolidBrush(Color.Transparent);
            SolidBrush brushColumn = new SolidBrush(Color.Transparent);

            // SetBrushes gives index 1 (brushFkKey) and index 2 (brushPkFkKey) the same FK color.
            var brushcurrentBrushColors = new[]
            {
                  brushKey
                , brushFkKey
                , brushPkFkKey
                , brushAkKey
                , brushNullKey
                , brushColumn
            };

            // FindAll runs on a copy and keeps list order, so primaryKeyList[i] lines up with
            // lineIndex[i] in both the move loop and the restore loop.
            List<ColumnModel> primaryKeyList = columns.ToList().FindAll(pk => pk.IsPrimaryKey);
            int primaryCount = primaryKeyList.Count;
            List<int> lineIndex = new List<int>();

            // With the key separator option, primary key i ends at position i, so all keys form a
            // block at the top and the separator line can go under the last of them.
            if (isKeySeparatorOptionSet)
            {
                if (primaryCount > 0)
                {
                    for (int i = 0; i < primaryCount; i++)
                    {
                        // The index is recorded before each move. Earlier moves only shift keys
                        // that were further down, so restoring in reverse order puts every key
                        // back. For example, keys at 2 and 4 record 2 and 4 and end at 0 and 1.
                        lineIndex.Add(columns.ToList().FindIndex(key => key.Name.Equals(primaryKeyList[i].Name)));
                        // Remove and Insert change the caller's list itself. The drawing loop
                        // walks a ToList copy, and the block after the loop puts the order back.
                        columns.Remove(primaryKeyList[i]);
                        columns.Insert(i, primaryKeyList[i]);
                    }
                }
            }

            Color lineColor;
            float columnMultiplier;
            Size columnKeySeparator;

            // The dimmed and normal arrays differ only in which theme colors they take; their slot
            // order is the same.
            if (nodeStyle.Dimmed)
            {
                Color[] targetColorsDimmed = {
                    ShowColumnsTheme.CurrentTheme.DimmedPkTextColor,
                    ShowColumnsTheme.CurrentTheme.DimmedFkTextColor,
                    ShowColumnsTheme.CurrentTheme.DimmedFkTextColor,
                    ShowColumnsTheme.CurrentTheme.DimmedAkTextColor,
                    ShowColumnsTheme.CurrentTheme.DimmedNullTextColor,
                    ShowColumnsTheme.CurrentTheme.DimmedTextColor
                };
                SetBrushes(brushcurrentBrushColors, targetColorsDimmed);
                lineColor = ShowColumnsTheme.CurrentTheme.DimmedLineColor;
            }
            else
            {
                Color[] targetColors = {
                    ShowColumnsTheme.CurrentTheme.PkTextColor,
                    ShowColumnsTheme.CurrentTheme.FkTextColor,
                    ShowColumnsTheme.CurrentTheme.FkTextColor,
                    ShowColumnsTheme.CurrentTheme.AkTextColor,
                    ShowColumnsTheme.CurrentTheme.NullTextColor,
                    ShowColumnsTheme.CurrentTheme.TextColor
                };
                SetBrushes(brushcurrentBrushColors, targetColors);
                lineColor = ShowColumnsTheme.CurrentTheme.LineColor;
            }
            // With the key separator option, plain primary keys are drawn in ordinary text color,
            // because the separator line already marks them out.
            if (isKeySeparatorOptionSet)
            {
                if (nodeStyle.Dimmed)
                    brushKey.Color = ShowColumnsTheme.CurrentTheme.DimmedTextColor;
                else
                    brushKey.Color = ShowColumnsTheme.CurrentTheme.TextColor;
            }
            // With syntax coloring of keys turned off, every key brush, including the nullable
            // one, takes the ordinary column color.
            if (!AppSettings.Instance.OptionsSettings.SyntaxKeys)
            {
                brushPkFkKey.Color = brushColumn.Color;
                brushKey.Color = brushColumn.Color;
                brushFkKey.Color = brushColumn.Color;
                brushAkKey.Color = brushColumn.Color;
                brushNullKey.Color = brushColumn.Color;
            }

            // columnMultiplier is how far below the node's top the header separator is drawn.
            // Classic tables and views use 42 (light) or 40 (dark) scaled units and move the rows
            // up 12. Other classic objects use 58 and leave the rows in place. Non-classic styles
            // use 50 and move the rows down 2.
            if (isStyleClassic)
            {
                if (nodeStyle.Object.ObjectClass.Equals(ItemClass.Table) || nodeStyle.Object.ObjectClass.Equals(ItemClass.View))
                {
                    if (string.IsNullOrEmpty(themeOption))
                    {
                        columnMultiplier = Classes.HighDpi.GetSize(42, 42).Width;
                        imagePosition.Y -= Classes.HighDpi.GetSize(12, 12).Width;
                    }
                    else
                    {
                        columnMultiplier = Classes.HighDpi.GetSize(40, 40).Width;
                        imagePosition.Y -= Classes.HighDpi.GetSize(12, 12).Width;
                    }
                }
                else
                {
                    columnMultiplier = Classes.HighDpi.GetSize(58, 58).Width;
                }
            }
            else
            {
                columnMultiplier = Classes.HighDpi.GetSize(50, 50).Width;
                imagePosition.Y = imagePosition.Y + Classes.HighDpi.GetSize(2, 2).Width;
            }
            // Width is the left inset and Height is the right inset of the header line, which
            // leave room for the selection border. The start is X + Width - 2, so before scaling
            // it is inset 4 when selected and 0 when not.
            if (nodeStyle.Selected)
                columnKeySeparator = Classes.HighDpi.GetSize(6, 4); 
            else
                columnKeySeparator = Classes.HighDpi.GetSize(2, 0);

            if (AppSettings.Instance.OptionsSettings.HeaderSeparator)
                graphics.DrawLine(
                new Pen(lineColor, 1),
                new PointF(
                    (float)nodeLayout.X + columnKeySeparator.Width - Classes.HighDpi.GetSize(2, 2).Width,
                    (float)nodeLayout.Y + columnMultiplier),
                new PointF(
                    (float)(nodeLayout.X + nodeLayout.Width - columnKeySeparator.Height),
                    (float)nodeLayout.Y + columnMultiplier));

            // Iterating a copy lets the column list be changed during the call without affecting
            // the foreach.
            foreach (ColumnModel column in columns.ToList())
            {
                // The parsed type gives the printed text and, in classic style, the color used for
                // the data type column.
                var currentSqlDataType = ColumnDataTypesHelper.Parse(column.NativeTypeName, true);
                var printedSqlDataType = ColumnDataTypesHelper.ToString(currentSqlDataType, false);
                // Branches are tried in order: primary key, then foreign key, then unique key. A
                // column that is both PK and FK takes the first branch and is tagged PFK.
                if (column.IsPrimaryKey)
                {
                    if (nodeData != null && isStyleClassic)
                    {
                        RectD rect = new RectD(imagePosition.X, imagePosition.Y, Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Height);
                        // The icon is looked up once and stored on the column, so later paints
                        // reuse the stored SvgDocument rather than looking it up again.
                        if (column.ObjectImage == null)
                            column.ObjectImage = nodeData.SvgDictionaryImages["PrimaryKey" + themeOption];

                        // The primary key icon is drawn when the KeyPK option is on, or when the
                        // column is also a foreign key whatever that option is.
                        if (AppSettings.Instance.OptionsSettings.KeyPK || column.IsForeignKey)
                            DrawSvgIcons.DrawVerticallyCenteredImage(graphics, rect, column.ObjectImage,
                                new Size(Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Height), nodeStyle.Dimmed);
                    }
                    if (column.IsForeignKey)
                    {
                        // brushColumn is shared across rows and recolored for each one. This makes
                        // the name use the key color; the plain-column branch resets it.
                        brushColumn.Color = brushPkFkKey.Color;
                        if (isColumnKey)
                            graphics.DrawString("PFK", nodeStyle.Colors.FontSubTitle, brushPkFkKey,
                                (float)nodeLayout.X + (float)nodeLayout.Width - Classes.HighDpi.GetSize(10, 10).Width, imagePosition.Y, format);
                    }
                    else
                    {
                        brushColumn.Color = brushKey.Color;
                        if (isColumnKey)
                            graphics.DrawString("PK", nodeStyle.Colors.FontSubTitle, brushKey,
                                (float)nodeLayout.X + (float)nodeLayout.Width - Classes.HighDpi.GetSize(10, 10).Width, imagePosition.Y, format);

                    }
                    // count is the column's position after the keys were moved. With 2 primary
                    // keys among 5 columns, the line goes under the row at index 1. No line is
                    // drawn when the last key is also the last column.
                    if (isKeySeparatorOptionSet)
                    {
                        int count = columns.IndexOf(column);
                        if (primaryCount - 1 == count && !(count == columns.Count - 1))
                        {
                            // The inset of the key separator is unscaled: 0 by default, 4 when
                            // selected, and 10 with trimmed sides, which overrides the selection
                            // inset.
                            int multiplier = 0;

                            if (nodeStyle.Selected)
                                multiplier = 4;

                            if (AppSettings.Instance.OptionsSettings.KeyTrimmedSides)
                                multiplier = 10;

                            graphics.DrawLine(
                                new Pen(lineColor, 1),
                                new PointF(
                                    (float)nodeLayout.X + multiplier,
                                    imagePosition.Y + Classes.HighDpi.GetSize(18, 18).Width),
                                new PointF(
                                    (float)(nodeLayout.X + nodeLayout.Width - multiplier),
                                    imagePosition.Y + Classes.HighDpi.GetSize(18, 18).Width));
                        }
                    }
                }
                else if (column.IsForeignKey)
                {

                    if (nodeData != null && isStyleClassic)
                    {
                        RectD rect = new RectD(imagePosition.X, imagePosition.Y, Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Width);
                        if (column.ObjectImage == null)
                            column.ObjectImage = nodeData.SvgDictionaryImages["ForeignKey" + themeOption];

                        if (AppSettings.Instance.OptionsSettings.KeyFK)
                            DrawSvgIcons.DrawVerticallyCenteredImage(graphics, rect, column.ObjectImage,
                                new Size(Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Width), nodeStyle.Dimmed);
                    }
                    brushColumn.Color = brushFkKey.Color;
                    if (isColumnKey)
                        graphics.DrawString("FK", nodeStyle.Colors.FontSubTitle, brushFkKey,
                            (float)nodeLayout.X + (float)nodeLayout.Width - Classes.HighDpi.GetSize(10, 10).Width, imagePosition.Y, format);
                }
                else if (column.IsUniqueKey)
                {
                    // Unique keys use the "Activate" icon and the AK tag. The icon is drawn only
                    // when the KeyAK option is on.
                    if (nodeData != null && isStyleClassic)
                    {
                        RectD rect = new RectD(imagePosition.X, imagePosition.Y, Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Height);
                        if (column.ObjectImage == null)
                            column.ObjectImage = nodeData.SvgDictionaryImages["Activate" + themeOption];

                        if (AppSettings.Instance.OptionsSettings.KeyAK)
                            DrawSvgIcons.DrawVerticallyCenteredImage(graphics, rect, column.ObjectImage,
                                new Size(Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Height), nodeStyle.Dimmed);
                    }
                    brushColumn.Color = brushAkKey.Color;
                    if (isColumnKey)
                        graphics.DrawString("AK", nodeStyle.Colors.FontSubTitle, brushAkKey,
                            (float)nodeLayout.X + (float)nodeLayout.Width - Classes.HighDpi.GetSize(10, 10).Width, imagePosition.Y, format);
                }
                else
                {
                    // Plain columns always use the theme text color, not brushColumn's color from
                    // the previous row.
                    if (nodeStyle.Dimmed)
                        brushColumn.Color = ShowColumnsTheme.CurrentTheme.DimmedTextColor;
                    else
                        brushColumn.Color = ShowColumnsTheme.CurrentTheme.TextColor;
                }

                // The nullable text is drawn 40 scaled units inside the right edge, whichever key
                // branch ran, using the nullable brush.
                if (column.IsNull)
                    if (AppSettings.Instance.OptionsSettings.ColumnNullable)
                        graphics.DrawString(AppSettings.Instance.OptionsSettings.ColumnNullableTxt, nodeStyle.Colors.FontSubTitle, brushNullKey,
                            (float)nodeLayout.X + (float)nodeLayout.Width - Classes.HighDpi.GetSize(40, 40).Width, imagePosition.Y, format);

                // In classic style the name moves 20 scaled units right, clearing the 16-unit icon
                // drawn at imagePosition.X.
                PointF position;
                if (isStyleClassic)
                    position = new PointF(imagePosition.X + Classes.HighDpi.GetSize(20, 20).Width, imagePosition.Y);
                else
                    position = new PointF(imagePosition.X, imagePosition.Y);

                graphics.DrawString(column.Name, nodeStyle.Colors.FontSubTitle, brushColumn, position);

                // maxLenghtOfColumns is the width set aside for names, so the data type starts
                // that far right of the name. Only classic style with datatype syntax coloring
                // colors the type by its kind.
                if (isStyleClassic && AppSettings.Instance.OptionsSettings.SyntaxDatatypes)
                {
                    if (AppSettings.Instance.OptionsSettings.ColumnDatatype)
                        graphics.DrawString(printedSqlDataType, nodeStyle.Colors.FontSubTitle,
                            new SolidBrush(ColumnDataTypesHelper.GetTextColor(currentSqlDataType.Type, nodeStyle)),
                            position.X + maxLenghtOfColumns, position.Y);
                }
                else
                {
                    Brush brushText;
                    if (nodeStyle.Dimmed)
                        brushText = nodeStyle.Colors.DarkDimmedBrushText;
                    else
                        brushText = nodeStyle.Colors.BrushText;

                    if (AppSettings.Instance.OptionsSettings.ColumnDatatype)
                        graphics.DrawString(printedSqlDataType, nodeStyle.Colors.FontSubTitle,
                            brushText, position.X + maxLenghtOfColumns, position.Y);
                }

                // Rows advance by 20 scaled units. The final Y after the loop is the one returned.
                imagePosition.Y = imagePosition.Y + Classes.HighDpi.GetSize(20, 20).Width;
            }
            // This undoes the reordering so the caller's list keeps its original order. Primary
            // keys are restored in the reverse of the order they were recorded.
            if (lineIndex.Count > 0)
            {
                for (int i = lineIndex.Count - 1; i >= 0; i--)
                {
                    // The key is removed by reference and inserted at the index recorded for it
                    // before the move.
                    columns.Remove(primaryKeyList[i]);
                    columns.Insert(lineIndex[i], primaryKeyList[i]);
                }
            }
            lineIndex.Clear();
            // The X is fixed at 10 scaled units inside the node's right edge. The Y is the
            // position just below the last drawn row.
            PointF point = new PointF((float)(nodeLayout.X + nodeLayout.Width - Classes.HighDpi.GetSize(10, 10).Width), imagePosition.Y);
            return point;
        }

        /// <summary>
        /// Sets the brushes.
        /// </summary>
        /// <param name="currentBrush">The current brush.</param>
        /// <param name="targetColor">Color of the target.</param>
        private static void SetBrushes(SolidBrush[] currentBrush, Color[] targetColor)
        {
            // Colors are copied by index, so targetColor must have at least as many entries as
            // currentBrush.
            for (int i = 0; i < currentBrush.Length; i++)
                currentBrush[i].Color = targetColor[i];
        }
    }
}
