// Stand-in for DevExpress.XtraSplashScreen and the WaitForm base: the wait form is shown modeless on the caller's thread.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A wait form: the manager passes caption and description to it.</summary>
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        public virtual void SetCaption(string caption) { Text = caption; }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    public class SplashScreenManager : System.ComponentModel.Component
    {
        private readonly Form m_parent;
        private readonly Type m_formType;
        private WaitForm m_form;

        public SplashScreenManager(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut)
            : this(parentForm, formType, useFadeIn, useFadeOut, 0) { }

        public SplashScreenManager(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut, int closingDelay)
        {
            m_parent = parentForm;
            m_formType = formType;
        }

        public bool IsSplashFormVisible { get { return m_form != null && m_form.Visible; } }

        public void ShowWaitForm()
        {
            if (IsSplashFormVisible)
                throw new InvalidOperationException("The wait form is already shown.");
            m_form = (WaitForm)Activator.CreateInstance(m_formType);
            if (m_parent != null && m_parent.Visible)
            {
                m_form.StartPosition = FormStartPosition.Manual;
                m_form.Location = new System.Drawing.Point(m_parent.Left + (m_parent.Width - m_form.Width) / 2, m_parent.Top + (m_parent.Height - m_form.Height) / 2);
                m_form.Show(m_parent);
            }
            else
            {
                m_form.Show();
            }
            m_form.Refresh();
        }

        public void CloseWaitForm()
        {
            if (m_form == null)
                throw new InvalidOperationException("No wait form is shown.");
            m_form.Close();
            m_form.Dispose();
            m_form = null;
        }

        public void SetWaitFormCaption(string caption) { m_form?.SetCaption(caption); m_form?.Refresh(); }
        public void SetWaitFormDescription(string description) { m_form?.SetDescription(description); m_form?.Refresh(); }
        public void SendCommand(Enum cmd, object arg) { m_form?.ProcessCommand(cmd, arg); }
    }
}
