/*
 * A panel that paints itself from the shared palette. Light mode uses the bottom-bar background
 * and the default foreground, and dark mode uses the dark scheme's main colours.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    public class AxMetroPanel : Panel
    {
        public AxMetroPanel()
        {
            SetColors();
        }

        /// <summary>
        /// Hidden from the property grid because SetColors overwrites it whenever the scheme is
        /// applied.
        /// </summary>
        [Browsable(false)]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

        /// <summary>
        /// Internal, so only code in this assembly can switch the panel to dark colours; the
        /// constructor applies the light colours.
        /// </summary>
        [DefaultValue(false)]
        internal bool UseDarkColorScheme
        {
            get { return m_useDarkColorScheme; }
            set
            {
                m_useDarkColorScheme = value;
                SetColors();
            }
        }

        [Browsable(false)]
        public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }

        private void SetColors()
        {
            if (UseDarkColorScheme)
            {
                BackColor = MetroColorScheme.DarkColors.BackMain;
                ForeColor = MetroColorScheme.DarkColors.ForeMain;
            }
            else
            {
                BackColor = MetroColorScheme.BottomBarBack;
                ForeColor = MetroColorScheme.Fore;
            }
        }

        private bool m_useDarkColorScheme;
    }
}
