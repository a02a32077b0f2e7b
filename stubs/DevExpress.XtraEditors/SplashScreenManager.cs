// Stand-in for the DevExpress wait form and its splash screen manager: the wait form is a plain form shown over its parent.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : XtraForm
    {
        public virtual void SetCaption(string caption) { }

        public virtual void SetDescription(string description) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    public class SplashScreenManager
    {
        private readonly Form m_parent;
        private readonly Type m_formType;
        private WaitForm m_form;

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            m_parent = parentForm;
            m_formType = splashFormType;
        }

        public bool IsSplashFormVisible
        {
            get { return m_form != null && m_form.Visible; }
        }

        public void ShowWaitForm()
        {
            m_form = (WaitForm)Activator.CreateInstance(m_formType);
            m_form.Show(m_parent);
            m_form.Refresh();
        }

        public void CloseWaitForm()
        {
            if (m_form == null)
                return;

            m_form.Close();
            m_form.Dispose();
            m_form = null;
        }

        public void SetWaitFormCaption(string caption)
        {
            m_form?.SetCaption(caption);
        }

        public void SetWaitFormDescription(string description)
        {
            m_form?.SetDescription(description);
        }
    }
}
