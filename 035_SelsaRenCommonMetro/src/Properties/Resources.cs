using System.Drawing;

namespace SelsaRen.Common.Metro.Properties
{
    /// <summary>
    /// Images of the Metro controls. The image files are missing: each one is a blank placeholder
    /// of the size the controls draw it at.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Arrow drawn at (6, 8) inside the 19 x 19 scroll bar button.
        /// </summary>
        internal static Bitmap ScrollBarArrowDown
        {
            get { return new Bitmap(7, 4); }
        }
    }
}
