/*
 * Paints the parts of a custom scroll bar (background, track, thumb and arrow buttons) in either
 * orientation. Each public Draw method rejects a null Graphics, returns early when the rectangle
 * would not show in the visible clip, then hands off to a vertical or horizontal helper; each pair
 * of helpers draws the same colours. Colours are copied from MetroColorScheme once, in the static
 * constructor. Arrow buttons are composed as a small bitmap holding a bordered box and the arrow
 * resource, then rotated to the needed direction and stretched into the target rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Metro.Properties;

namespace SelsaRen.Common.Metro
{
    internal static class ScrollBarExRenderer
    {
        #region Static
        /// <summary>
        /// Runs once before first use. Because Color is a struct, later changes to MetroColorScheme
        /// fields are not seen here.
        /// </summary>
        static ScrollBarExRenderer()
        {
            m_trackColor = MetroColorScheme.Fore;
            m_backgroundColor = MetroColorScheme.MouseOver;
            m_fillColorInactive = MetroColorScheme.Back;
            m_fillColorActive = MetroColorScheme.BottomBarBack;
            m_borderColorInactive = MetroColorScheme.Back;
            m_borderColorActive = MetroColorScheme.MouseOver;
        }

        private static Color m_trackColor;
        private static Color m_backgroundColor;
        private static Color m_fillColorInactive;
        private static Color m_fillColorActive;
        private static Color m_borderColorInactive;
        private static Color m_borderColorActive;
        #endregion

        #region ScrollBarExRenderer members

        public static void DrawArrowButton(Graphics g, Rectangle rect, ScrollBarArrowButtonState state, bool arrowUp, ScrollOrientation orientation)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            // Returning early skips work for parts outside the area being repainted.
            if (rect.IsEmpty || g.IsVisibleClipEmpty || !g.VisibleClipBounds.IntersectsWith(rect))
            {
                return;
            }

            if (orientation == ScrollOrientation.VerticalScroll)
            {
                DrawArrowButtonVertical(g, rect, state, arrowUp);
            }
            else
            {
                DrawArrowButtonHorizontal(g, rect, state, arrowUp);
            }
        }

        public static void DrawBackground(Graphics g, Rectangle rect, ScrollOrientation orientation)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            if (rect.IsEmpty || g.IsVisibleClipEmpty || !g.VisibleClipBounds.IntersectsWith(rect))
            {
                return;
            }

            if (orientation == ScrollOrientation.VerticalScroll)
            {
                DrawBackgroundVertical(g, rect);
            }
            else
            {
                DrawBackgroundHorizontal(g, rect);
            }
        }

        public static void DrawThumb(Graphics g, Rectangle rect, ScrollBarState state, ScrollOrientation orientation)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            // A disabled scroll bar gets no thumb at all.
            if (rect.IsEmpty || g.IsVisibleClipEmpty || !g.VisibleClipBounds.IntersectsWith(rect) || state == ScrollBarState.Disabled)
            {
                return;
            }

            if (orientation == ScrollOrientation.VerticalScroll)
            {
                DrawThumbVertical(g, rect, state);
            }
            else
            {
                DrawThumbHorizontal(g, rect, state);
            }
        }

        public static void DrawTrack(Graphics g, Rectangle rect, ScrollBarState state, ScrollOrientation orientation)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            // The track is only filled while pressed. The other entry points test IsEmpty, which
            // is true only when every value is zero, but this check rejects any zero or negative
            // width or height.
            if (rect.Width <= 0 || rect.Height <= 0 || state != ScrollBarState.Pressed || g.IsVisibleClipEmpty || !g.VisibleClipBounds.IntersectsWith(rect))
            {
                return;
            }

            if (orientation == ScrollOrientation.VerticalScroll)
            {
                DrawTrackVertical(g, rect);
            }
            else
            {
                DrawTrackHorizontal(g, rect);
            }
        }
        #endregion

        #region Private members
        private static void DrawArrowButtonHorizontal(Graphics g, Rectangle rect, ScrollBarArrowButtonState state, bool arrowUp)
        {
            // The helper returns a new bitmap, which this using block disposes after drawing.
            using (var img = GetArrowDownButtonImage(state))
            {
                if (arrowUp)
                {
                    // The resource arrow points down. Turning it 90 degrees clockwise makes it
                    // point left for the start button, and 270 degrees makes it point right.
                    img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                else
                {
                    img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                g.DrawImage(img, rect);
            }
        }

        private static void DrawArrowButtonVertical(Graphics g, Rectangle rect, ScrollBarArrowButtonState state, bool arrowUp)
        {
            using (var img = GetArrowDownButtonImage(state))
            {
                if (arrowUp)
                {
                    // Turning the down arrow half a turn gives the up arrow; the down button uses
                    // it unrotated.
                    img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                }
                g.DrawImage(img, rect);
            }
        }

        private static void DrawBackgroundHorizontal(Graphics g, Rectangle rect)
        {
            g.FillRectangle(new SolidBrush(m_backgroundColor), rect);
        }

        private static void DrawBackgroundVertical(Graphics g, Rectangle rect)
        {
            g.FillRectangle(new SolidBrush(m_backgroundColor), rect);
        }

        private static void DrawThumbHorizontal(Graphics g, Rectangle rect, ScrollBarState state)
        {
            // Normal uses the inactive fill and border, Hot and Pressed use the active ones, and
            // Active mixes the inactive fill with the active border. Disabled never arrives here
            // because DrawThumb returns first.
            switch (state)
            {
                case ScrollBarState.Normal:
                    UpdateThumbColors(g, rect, m_fillColorInactive, m_borderColorInactive);
                    break;

                case ScrollBarState.Hot:
                    UpdateThumbColors(g, rect, m_fillColorActive, m_borderColorActive);
                    break;

                case ScrollBarState.Active:
                    UpdateThumbColors(g, rect, m_fillColorInactive, m_borderColorActive);
                    break;

                case ScrollBarState.Pressed:
                    UpdateThumbColors(g, rect, m_fillColorActive, m_borderColorActive);
                    break;
            }
        }

        private static void DrawThumbVertical(Graphics g, Rectangle rect, ScrollBarState state)
        {
            switch (state)
            {
                case ScrollBarState.Normal:
                    UpdateThumbColors(g, rect, m_fillColorInactive, m_borderColorInactive);
                    break;

                case ScrollBarState.Hot:
                    UpdateThumbColors(g, rect, m_fillColorActive, m_borderColorActive);
                    break;

                case ScrollBarState.Active:
                    UpdateThumbColors(g, rect, m_fillColorInactive, m_borderColorActive);
                    break;

                case ScrollBarState.Pressed:
                    UpdateThumbColors(g, rect, m_fillColorActive, m_borderColorActive);
                    break;
            }
        }

        private static void DrawTrackHorizontal(Graphics g, Rectangle rect)
        {
            g.FillRectangle(new SolidBrush(m_trackColor), rect);
        }

        private static void DrawTrackVertical(Graphics g, Rectangle rect)
        {
            g.FillRectangle(new SolidBrush(m_trackColor), rect);
        }

        private static Image GetArrowDownButtonImage(ScrollBarArrowButtonState state)
        {
            // The outline drawn with a one-pixel pen on an 18 by 18 rectangle covers pixels 0
            // through 18, so the bitmap is 19 pixels on each side to hold it.
            var rect = new Rectangle(0, 0, 18, 18);

            var img = new Bitmap(19, 19, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            img.SetResolution(72, 72);

            using (var gfx = Graphics.FromImage(img))
            {
                gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
                // Disabled has no case, so a disabled button keeps a transparent background and
                // shows only the greyed arrow. Active uses the same colours as Normal, unlike the
                // thumb.
                switch (state)
                {
                    case ScrollBarArrowButtonState.Normal:
                        UpdateArrowButtonColors(gfx, rect, m_fillColorInactive, m_borderColorInactive);
                        break;

                    case ScrollBarArrowButtonState.Hot:
                        UpdateArrowButtonColors(gfx, rect, m_fillColorActive, m_borderColorActive);
                        break;

                    case ScrollBarArrowButtonState.Active:
                        UpdateArrowButtonColors(gfx, rect, m_fillColorInactive, m_borderColorInactive);
                        break;

                    case ScrollBarArrowButtonState.Pressed:
                        UpdateArrowButtonColors(gfx, rect, m_fillColorActive, m_borderColorActive);
                        break;
                }

                using (var scrollImg = Resources.ScrollBarArrowDown)
                {
                    if (state == ScrollBarArrowButtonState.Disabled)
                    {
                        // The arrow goes at offset (6, 8) inside the box; the disabled path
                        // renders it greyed.
                        ControlPaint.DrawImageDisabled(gfx, scrollImg, 6, 8, Color.Transparent);
                    }
                    else
                    {
                        gfx.DrawImage(scrollImg, 6, 8);
                    }
                }
            }
            // Ownership passes to the caller, which must dispose the bitmap.
            return img;
        }

        private static void UpdateArrowButtonColors(Graphics g, Rectangle rect, Color fillColor, Color borderColor)
        {
            g.FillRectangle(new SolidBrush(fillColor), rect);
            // Antialiasing is switched on only for the outline and then set to None rather than
            // restored. Inside GetArrowDownButtonImage, the arrow is therefore drawn with the same
            // None setting the method started with.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var p = new Pen(borderColor))
            {
                g.DrawRectangle(p, rect);
            }
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }

        private static void UpdateThumbColors(Graphics g, Rectangle rect, Color fillColor, Color borderColor)
        {
            // Same fill and outline steps as UpdateArrowButtonColors, but drawn straight onto the
            // caller's Graphics, which is left with SmoothingMode None.
            g.FillRectangle(new SolidBrush(fillColor), rect);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var p = new Pen(borderColor))
            {
                g.DrawRectangle(p, rect);
            }
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }
        #endregion
    }
}
