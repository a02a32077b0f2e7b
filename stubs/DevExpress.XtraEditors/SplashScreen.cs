// Stand-in for the DevExpress splash screen manager and wait form (XtraEditors, not served by NuGet): shows one wait form of the given type over its parent form
using System;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreenManager : System.ComponentModel.Component
    {
        private readonly Form m_parent;
        private readonly Type m_formType;
        private DevExpress.XtraWaitForm.WaitForm m_form;

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
            : this(parentForm, splashFormType, useFadeIn, useFadeOut, 0)
        {
        }

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
            : this(parentForm, splashFormType, useFadeIn, useFadeOut, 0)
        {
        }

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, int closingDelay)
        {
            m_parent = parentForm;
            m_formType = splashFormType;
        }

        public SplashScreenManager(UserControl parentControl, Type splashFormType, bool useFadeIn, bool useFadeOut, Type parentType)
            : this(null, splashFormType, useFadeIn, useFadeOut, 0)
        {
        }

        public bool IsSplashFormVisible => m_form != null && m_form.Visible;

        public int ClosingDelay { get; set; }

        public void ShowWaitForm()
        {
            if (IsSplashFormVisible)
                return;
            m_form = (DevExpress.XtraWaitForm.WaitForm)Activator.CreateInstance(m_formType);
            m_form.StartPosition = m_parent == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            m_form.ShowInTaskbar = false;
            if (m_parent != null && m_parent.IsHandleCreated)
                m_form.Show(m_parent);
            else
                m_form.Show();
            m_form.Refresh();
        }

        public void CloseWaitForm()
        {
            m_form?.Close();
            m_form = null;
        }

        private static SplashScreenManager s_default;

        /// <summary>Shows the plain wait form (its caption and description) over the parent form.</summary>
        public static void ShowDefaultWaitForm(Form parentForm, bool useFadeIn, bool useFadeOut, string caption, string description)
        {
            CloseDefaultWaitForm();
            s_default = new SplashScreenManager(parentForm, typeof(DefaultWaitForm), useFadeIn, useFadeOut);
            s_default.ShowWaitForm();
            s_default.SetWaitFormCaption(caption);
            s_default.SetWaitFormDescription(description);
        }

        public static void ShowDefaultWaitForm(string caption, string description) { ShowDefaultWaitForm(null, false, false, caption, description); }

        public static void CloseDefaultWaitForm()
        {
            s_default?.CloseWaitForm();
            s_default = null;
        }

        private class DefaultWaitForm : DevExpress.XtraWaitForm.WaitForm
        {
            private readonly Label m_caption = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font(Control.DefaultFont, System.Drawing.FontStyle.Bold) };
            private readonly Label m_description = new Label { Dock = DockStyle.Fill };

            public DefaultWaitForm()
            {
                FormBorderStyle = FormBorderStyle.FixedSingle;
                ControlBox = false;
                Width = 260;
                Height = 80;
                Padding = new Padding(8);
                Controls.Add(m_description);
                Controls.Add(m_caption);
            }

            public override void SetCaption(string caption) { m_caption.Text = caption; }
            public override void SetDescription(string description) { m_description.Text = description; }
        }

        public void SetWaitFormCaption(string caption) { m_form?.SetCaption(caption); m_form?.Refresh(); }
        public void SetWaitFormDescription(string description) { m_form?.SetDescription(description); m_form?.Refresh(); }
    }
}
