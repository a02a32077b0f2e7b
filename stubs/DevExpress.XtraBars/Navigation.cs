// Stand-in for the DevExpress navigation frame: a panel that shows one of its pages at a time, filling it.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : Panel
    {
        public string Caption { get; set; }
    }

    public class NavigationPage : NavigationPageBase
    {
    }

    public class TransitionAnimationProperties
    {
        public int FrameCount { get; set; }
    }

    public class NavigationFrame : Panel
    {
        private NavigationPageBase m_selectedPage;

        public NavigationFrame()
        {
            Pages = new List<NavigationPageBase>();
            TransitionAnimationProperties = new TransitionAnimationProperties();
        }

        public DefaultBoolean AllowTransitionAnimation { get; set; }

        public List<NavigationPageBase> Pages { get; private set; }

        public TransitionAnimationProperties TransitionAnimationProperties { get; private set; }

        public NavigationPageBase SelectedPage
        {
            get { return m_selectedPage; }
            set
            {
                m_selectedPage = value;
                foreach (Control control in Controls)
                {
                    if (control is NavigationPageBase page)
                    {
                        page.Dock = DockStyle.Fill;
                        page.Visible = page == value;
                    }
                }
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NavigationPageBase page)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = page == m_selectedPage;
            }
        }
    }
}
