/*
 * Holds the four colours one theme needs, taken in this order: main foreground, main background,
 * and the backgrounds for selected and hovered items.
 */
using System.Drawing;

namespace SelsaRen.Common.Metro
{
    internal class ColorScheme
    {
        public ColorScheme(Color foreMain, Color backMain, Color backSelected, Color backHover)
        {
            ForeMain = foreMain;
            BackMain = backMain;
            BackSelected = backSelected;
            BackHover = backHover;
        }

        public Color BackHover { get; set; }
        public Color BackMain { get; set; }
        public Color BackSelected { get; set; }
        public Color ForeMain { get; set; }
    }
}
