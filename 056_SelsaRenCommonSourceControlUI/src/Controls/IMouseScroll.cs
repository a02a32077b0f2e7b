using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Interface explicitly implementing Mouse Scroll.
    /// </summary>
    public interface IMouseScroll
    {
        /// <summary>
        /// Process given events in scroll container 
        /// </summary>
        void DoMouseWheel(MouseEventArgs e);
    }
}
