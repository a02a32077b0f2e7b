// Stand-in for DevExpress.XtraBars.Navigation: a frame that shows one of its page panels at a time.
using System;
using System.Collections.ObjectModel;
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
        public int FrameInterval { get; set; }
    }

    public class NavigationPageCollection : Collection<NavigationPageBase>
    {
        private readonly NavigationFrame m_owner;
        internal NavigationPageCollection(NavigationFrame owner) { m_owner = owner; }
        public void AddRange(NavigationPageBase[] pages) { foreach (var page in pages) Add(page); }
        protected override void InsertItem(int index, NavigationPageBase item)
        {
            base.InsertItem(index, item);
            if (item.Parent != m_owner)
                m_owner.Controls.Add(item);
            item.Dock = DockStyle.Fill;
            item.Visible = m_owner.SelectedPage == item || (m_owner.SelectedPage == null && Count == 1);
        }
    }

    public class NavigationFrame : Panel, System.ComponentModel.ISupportInitialize
    {
        private NavigationPageBase m_selectedPage;

        public NavigationFrame() { Pages = new NavigationPageCollection(this); }

        public void BeginInit() { }
        public void EndInit() { }

        public NavigationPageCollection Pages { get; }
        public DefaultBoolean AllowTransitionAnimation { get; set; }
        public TransitionAnimationProperties TransitionAnimationProperties { get; } = new TransitionAnimationProperties();

        public event EventHandler SelectedPageChanged;

        public NavigationPageBase SelectedPage
        {
            get { return m_selectedPage; }
            set
            {
                m_selectedPage = value;
                foreach (NavigationPageBase page in Pages)
                    page.Visible = page == value;
                if (value != null && value.Parent != this)
                    Controls.Add(value);
                value?.BringToFront();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedPageIndex
        {
            get { return m_selectedPage == null ? -1 : Pages.IndexOf(m_selectedPage); }
            set { SelectedPage = Pages[value]; }
        }
    }
}
