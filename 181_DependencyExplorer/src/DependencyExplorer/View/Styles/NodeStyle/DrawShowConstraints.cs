/*
 * Draws a node's constraint section. First comes a horizontal line at startPosition.Y, then one
 * row per constraint, starting 6 scaled units lower and 20 scaled units apart. Each row shows the
 * constraint's name and its referenced column text in the theme text color, or the dimmed color.
 * In classic style, when static data is given, an icon before the name marks the row as a default
 * or a check constraint. Nothing is returned; the caller supplies the starting point and the
 * reserved name width.
 */
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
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
    /// Functions for showing constraints
    /// </summary>
    public static class DrawShowConstraints
    {
        /// <summary>
        /// Draw constraints
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="graphics">The graphics.</param>
        /// <param name="nodeStyle">The node style.</param>
        /// <param name="constraints">The constraints.</param>
        /// <param name="startPosition">The start position.</param>
        /// <param name="constraintsFormat">The constraints format.</param>
        /// <param name="maxLenghtOfConstraints">The maximum lenght of constraints.</param>
        public static void DrawConstraints([NotNull] INode node, [NotNull] Graphics graphics, NodeStyle nodeStyle,
            IList<ConstraintsModel> constraints, PointF startPosition, IList<float> maxLenghtOfConstraints, StringFormat constraintsFormat, NodeStaticData data = null)
        {
            string themeOption = string.Empty;
            if (AppSettings.Instance.SelectedTheme == Theme.Dark) themeOption = "_inv";

            IRectangle nodeLayout = node.Layout;

            Color lineColor = ShowColumnsTheme.CurrentTheme.LineColor;
            SolidBrush brushText = new SolidBrush(ShowColumnsTheme.CurrentTheme.TextColor);

            if (nodeStyle.Dimmed)
            {
                lineColor = ShowColumnsTheme.CurrentTheme.DimmedLineColor;
                brushText.Color = ShowColumnsTheme.CurrentTheme.DimmedTextColor;
            }

            // Selection moves both ends of the header line inward by 4 scaled units, and trimmed
            // sides add 10 more on each end.
            float lineIndex;
            if (nodeStyle.Selected)
                lineIndex = Classes.HighDpi.GetSize(4, 4).Width;
            else
                lineIndex = Classes.HighDpi.GetSize(0, 0).Width;

            float offset = 0;

            if (AppSettings.Instance.OptionsSettings.KeyTrimmedSides)
                offset = Classes.HighDpi.GetSize(10, 10).Width;


            //draw line after constraints header
            graphics.DrawLine(
                new Pen(lineColor, 1),
                new PointF(
                    (float)nodeLayout.X + lineIndex - Classes.HighDpi.GetSize(0, 0).Width + offset,
                    startPosition.Y),
                new PointF(
                    (float)(nodeLayout.X + nodeLayout.Width - lineIndex + Classes.HighDpi.GetSize(0, 0).Width - offset),
                    startPosition.Y));

            // The first row starts 6 scaled units below the line.
            startPosition.Y = startPosition.Y + Classes.HighDpi.GetSize(6, 6).Width;

            foreach (ConstraintsModel constraint in constraints)
            {
                // The name's X starts at startPosition.X minus the node width, before the scaled
                // shifts below. For example, with a node width of 200 and startPosition.X of 290,
                // it starts at 90.
                float newWith = startPosition.X - (float)nodeLayout.Width;
                PointF positionValue = new PointF((float)nodeLayout.X, startPosition.Y);
                // Classic style shifts the reference column 30 and the name 20. The icon goes at
                // that X, and the name then moves another 20 past it. Other styles shift both by
                // 10, and the name by 10 more when columns are shown.
                if (AppSettings.Instance.SelectedStyle == (int)Classes.ToolStripSelectedStyle.Classic)
                {
                    positionValue.X = positionValue.X + Classes.HighDpi.GetSize(30, 30).Width;
                    newWith += Classes.HighDpi.GetSize(20, 20).Width;
                    if (data != null)
                    {
                        RectD svgClass = new RectD(newWith, startPosition.Y, Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Width);

                        // Only default constraints get the default icon; every other constraint
                        // gets the check constraint icon.
                        if (constraint.IsDefaultConstraint)
                            DrawSvgIcons.DrawVerticallyCenteredImage(graphics, svgClass, data.SvgDictionaryImages["DefaultConstraint" + themeOption],
                                new Size(Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Height), nodeStyle.Dimmed);
                        else
                            DrawSvgIcons.DrawVerticallyCenteredImage(graphics, svgClass, data.SvgDictionaryImages["CheckConstraint" + themeOption],
                                new Size(Classes.HighDpi.GetSize(16, 16).Width, Classes.HighDpi.GetSize(16, 16).Height), nodeStyle.Dimmed);

                        newWith += Classes.HighDpi.GetSize(20, 20).Width;
                    }
                }
                else
                {
                    positionValue.X = positionValue.X + Classes.HighDpi.GetSize(10, 10).Width;
                    newWith += Classes.HighDpi.GetSize(10, 10).Width;
                    if (AppSettings.Instance.ShowColumns)
                        newWith += Classes.HighDpi.GetSize(10, 10).Width;
                }

                graphics.DrawString(constraint.Name, nodeStyle.Colors.FontSubTitle,
                    brushText, newWith, startPosition.Y, constraintsFormat);

                // Only the first entry of maxLenghtOfConstraints is read. When any constraint is
                // drawn, the list needs at least one element.
                graphics.DrawString(constraint.ColumReference, nodeStyle.Colors.FontSubTitle, brushText, positionValue.X + maxLenghtOfConstraints[0],
                    startPosition.Y, constraintsFormat);

                // Rows advance by 20 scaled units, as in the column table.
                startPosition.Y = startPosition.Y + Classes.HighDpi.GetSize(20, 20).Width;
            }
        }
    }
}
