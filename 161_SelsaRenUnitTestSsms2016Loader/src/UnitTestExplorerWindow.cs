using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace SelsaRen.UnitTest.Ssms2016Loader
{
    /// <summary>
    /// The tool window that holds the add-in's Unit Test Explorer (the control the add-in hands in fills it)
    /// </summary>
    [Guid("DB55DA6C-7CF2-4224-9151-52103661B627")]
    public class UnitTestExplorerWindow : ToolWindowPane
    {
        private readonly UserControl m_control = new UserControl();

        public UnitTestExplorerWindow() : base(null)
        {
        }

        public override IWin32Window Window
        {
            get { return m_control; }
        }
    }
}
