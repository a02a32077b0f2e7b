using System.Windows.Forms;
using SelsaRen.Common.Extensibility.Utils;
using Microsoft.VisualStudio.Shell.Interop;

namespace SelsaRen.Common.Extensibility.Windows
{
    /// <summary>
    /// A tool window of the add-in: hosts the add-in's control in an IDE tool window frame, made
    /// by the add-in (Wrapper.NewAddinWindow) or by the host package (Wrapper.OnToolWindowCreated).
    /// </summary>
    public class AddinWindow : Window
    {
        /// <summary>
        /// The add-in's control shown in the window.
        /// </summary>
        public Control Control { get; set; }

        protected override void CreateWindow()
        {
            m_windowFrame = Utils.Utils.CreateToolWindow(m_serviceProvider, Name, WindowGuid, Control);
        }

        /// <summary>
        /// Takes the frame of a tool window pane the host package created, and puts the control in it.
        /// </summary>
        internal void InitFromTooWindowPane(object pane)
        {
            m_windowFrame = ReflectionHelper.GetProperty(pane, "Frame") as IVsWindowFrame;
            if (Control != null)
            {
                ReflectionHelper.SetProperty(pane, "Content", Control);
            }
        }
    }
}
