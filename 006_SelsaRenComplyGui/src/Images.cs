using System.Drawing;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The screens' images (the image resources are missing: blank placeholders of the size shown).
    /// </summary>
    internal static partial class Images
    {
        private static Bitmap m_progress2;

        /// <summary>
        /// The loading animation of the alert tabs.
        /// </summary>
        internal static Bitmap progress2
        {
            get { return m_progress2 ?? (m_progress2 = new Bitmap(16, 16)); }
        }
    }
}
