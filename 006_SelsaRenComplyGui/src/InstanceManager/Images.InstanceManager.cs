using System.Drawing;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The instance manager's icons (missing: blank placeholders of the size shown).
    /// </summary>
    internal static partial class Images
    {
        private static Bitmap m_host16;
        private static Bitmap m_server16;

        /// <summary>
        /// A machine's row.
        /// </summary>
        internal static Bitmap host16
        {
            get { return m_host16 ?? (m_host16 = new Bitmap(16, 16)); }
        }

        /// <summary>
        /// A SQL Server instance's row.
        /// </summary>
        internal static Bitmap Server16
        {
            get { return m_server16 ?? (m_server16 = new Bitmap(16, 16)); }
        }
    }
}
