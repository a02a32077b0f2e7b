using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// Scales sizes designed for 96 DPI to the DPI of the screen.
    /// </summary>
    public static class HighDpi
    {
        private const float DesignDpi = 96f;
        private static float? s_scale;

        public static float Scale
        {
            get
            {
                if (s_scale == null)
                {
                    try
                    {
                        using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                        {
                            s_scale = graphics.DpiX / DesignDpi;
                        }
                    }
                    catch (Exception)
                    {
                        s_scale = 1f;
                    }
                }
                return s_scale.Value;
            }
        }

        public static Size GetSize(int width, int height)
        {
            return new Size(GetSizeDpiScaled(width), GetSizeDpiScaled(height));
        }

        public static Size GetSizeDpiScaled(Size size)
        {
            return GetSize(size.Width, size.Height);
        }

        public static int GetSizeDpiScaled(int size)
        {
            return (int)Math.Round(size * Scale);
        }
    
        /// <summary>
        /// Scales the size a dock panel was designed with (at 96 DPI) to the screen.
        /// </summary>
        public static void UpdateHighDpi(this DevExpress.XtraBars.Docking.DockPanel panel)
        {
            panel.OriginalSize = GetSize(panel.OriginalSize.Width, panel.OriginalSize.Height);
        }

        /// <summary>
        /// Scales the width a tree list column was designed with (at 96 DPI) to the screen.
        /// </summary>
        public static void UpdateHighDpi(this DevExpress.XtraTreeList.Columns.TreeListColumn column)
        {
            column.Width = GetSizeDpiScaled(column.Width);
        }
    }
}
