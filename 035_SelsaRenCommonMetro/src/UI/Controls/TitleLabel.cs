/*
 * A label that raises CustomDoubleClick on a left double-click and then withholds its text from
 * the next text request.
 */
namespace SelsaRen.Common.Metro.UI.Controls
{
    using System.Windows.Forms;

    internal class TitleLabel : Label
    {
        private int WM_GETTEXT = 13;
        private int WM_LBUTTONDBLCLK = 0x203;
        private bool m_doubleclickflag = false;

        public event CustomDoubleClickHandler CustomDoubleClick;

        protected override void WndProc(ref Message m)
		{
			if (m.Msg == this.WM_LBUTTONDBLCLK)
			{
				this.m_doubleclickflag = true;
				if (this.CustomDoubleClick != null)
				{
					this.CustomDoubleClick();
				}
			}
			// The double-click message itself still reaches base; only the first WM_GETTEXT after
			// it is swallowed, which also clears the flag.
			if ((m.Msg == this.WM_GETTEXT) && this.m_doubleclickflag)
			{
				this.m_doubleclickflag = false;
			}
			else
			{
				base.WndProc(ref m);
			}
		}

        public delegate void CustomDoubleClickHandler();
    }
}
