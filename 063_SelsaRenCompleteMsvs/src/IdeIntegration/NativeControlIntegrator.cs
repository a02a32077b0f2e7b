using System;
using System.Windows.Forms;

namespace SelsaRen.Complete.Msvs.IdeIntegration
{
    /// <summary>
    /// Shows one of the add-in's panes inside a native window of a
    /// Visual Studio 2005/2008 query window (user32, Windows only).
    /// </summary>
    internal sealed class NativeControlIntegrator : IDisposable
    {
        private readonly Control m_control;

        internal NativeControlIntegrator(Control control, IntPtr containerHandle)
        {
            m_control = control;
            NativeMethods.SetParent(m_control.Handle, containerHandle);
        }

        internal Control Control
        {
            get { return m_control; }
        }

        internal bool ControlVisible
        {
            get { return m_control.Visible; }
            set { m_control.Visible = value; }
        }

        public void Dispose()
        {
            if (!m_control.IsDisposed)
            {
                m_control.Visible = false;
                NativeMethods.SetParent(m_control.Handle, IntPtr.Zero);
            }
        }
    }
}
