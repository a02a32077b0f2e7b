// The conflict tool window the package fills.
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace SelsaRen.SourceControl.Ssms.VSPackagesFiles
{
    /// <summary>
    /// The tool window that holds the add-in's conflict resolution (the control the add-in hands in fills it)
    /// </summary>
    [Guid("6C817B60-4303-4979-9310-D3DE5A44F492")]
    public class ConflictResolveWindow : ToolWindowPane
    {
        private readonly UserControl m_control = new UserControl();

        public ConflictResolveWindow() : base(null)
        {
        }

        public override IWin32Window Window
        {
            get { return m_control; }
        }
    }
}
