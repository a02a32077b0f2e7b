/*
 * Tree view that swallows double clicks landing on a node's check box and passes every other
 * message to standard handling.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SelsaRen.Search
{
    /// <summary>
    /// Tree view that ignores double clicks on the check box image
    /// </summary>
    public class CheckableTreeView : TreeView
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // LParam packs client x in its low 16 bits and y in its high 16 bits, which
                // Point(int) unpacks.
                TreeViewHitTestInfo info = HitTest(new Point((int)m.LParam));
                if (info.Location == TreeViewHitTestLocations.StateImage)
                {
                    // Skipping base handling drops the double click entirely.
                    m.Result = IntPtr.Zero;
                    return;
                }
                base.WndProc(ref m);
                return;
            }
            base.WndProc(ref m);
        }
    }
}
