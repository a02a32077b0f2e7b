// The Action Center tool window the package registers and fills.
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace SelsaRen.SourceControl.Ssms.VSPackagesFiles
{
    /// <summary>
    /// The tool window that holds the add-in's Action Center (the control the add-in hands in fills it)
    /// </summary>
    [Guid("94C83CC0-C103-4F3D-BB7E-934813FF560B")]
    public class ActionCenterWindow : ToolWindowPane
    {
        private readonly UserControl m_control = new UserControl();

        public ActionCenterWindow() : base(null)
        {
        }

        public override IWin32Window Window
        {
            get { return m_control; }
        }
    }
}
