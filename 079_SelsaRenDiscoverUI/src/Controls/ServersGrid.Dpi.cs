using System;
using System.Drawing;

namespace SelsaRen.Discover.UI.Controls
{
    public partial class ServersGrid
    {
        private static readonly Lazy<float> s_dpi = new Lazy<float>(() =>
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                return graphics.DpiX;
        });

        /// <summary>
        /// The screen's horizontal resolution (96 at 100 % scaling); the grids widen their check box column above it.
        /// </summary>
        public static float Dpi => s_dpi.Value;
    }
}
