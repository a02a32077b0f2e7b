// Stand-in for the DevExpress XtraBars navigation frame (not served by NuGet): a panel that shows one of its pages at a time
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public enum TransitionAnimation { Default, SlideFade, Push, Fade, Shape, Cover, Dissolve, Clock, SegmentedFade, Comb, None }

    public interface INavigationPage
    {
        string Caption { get; set; }
        object Tag { get; set; }
    }

    public class NavigationPageBase : Panel, INavigationPage
    {
        public string Caption { get; set; }
        public string PageText { get; set; }
    }

    public class NavigationPage : NavigationPageBase
    {
        public bool FireScrollEventOnMouseWheel { get; set; }
        public NavigationPage()
        {
            Dock = DockStyle.Fill;
        }
    }

    public class NavigationPageCollection : Collection<NavigationPageBase>
    {
        private readonly NavigationFrame m_owner;

        public NavigationPageCollection(NavigationFrame owner)
        {
            m_owner = owner;
        }

        public void AddRange(NavigationPageBase[] pages)
        {
            foreach (var page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, NavigationPageBase item)
        {
            base.InsertItem(index, item);
            m_owner.PageAdded(item);
        }
    }

    public class TransitionAnimationProperties
    {
        public int FrameCount { get; set; }
        public int FrameInterval { get; set; }
    }

    public class SelectedPageChangingEventArgs : CancelEventArgs
    {
        public SelectedPageChangingEventArgs(INavigationPage oldPage, INavigationPage page) { OldPage = oldPage; Page = page; }
        public INavigationPage OldPage { get; }
        public INavigationPage Page { get; }
    }
    public delegate void SelectedPageChangingEventHandler(object sender, SelectedPageChangingEventArgs e);

    public class SelectedPageChangedEventArgs : EventArgs
    {
        public SelectedPageChangedEventArgs(INavigationPage oldPage, INavigationPage page) { OldPage = oldPage; Page = page; }
        public INavigationPage OldPage { get; }
        public INavigationPage Page { get; }
    }
    public delegate void SelectedPageChangedEventHandler(object sender, SelectedPageChangedEventArgs e);

    public class NavigationFrame : Panel, ISupportInitialize
    {
        private INavigationPage m_selected;

        public NavigationFrame()
        {
            Pages = new NavigationPageCollection(this);
        }

        public NavigationPageCollection Pages { get; }
        public DevExpress.Utils.DefaultBoolean AllowTransitionAnimation { get; set; }
        public TransitionAnimation TransitionType { get; set; }
        public TransitionAnimationProperties TransitionAnimationProperties { get; } = new TransitionAnimationProperties();
        public string Caption { get; set; }
        public event SelectedPageChangingEventHandler SelectedPageChanging;
        public event SelectedPageChangedEventHandler SelectedPageChanged;

        public int SelectedPageIndex
        {
            get => m_selected is NavigationPageBase page ? Pages.IndexOf(page) : -1;
            set { if (value >= 0 && value < Pages.Count) SelectedPage = Pages[value]; }
        }

        /// <summary>Shows the page and hides the others; a handler of SelectedPageChanging may refuse the change.</summary>
        public INavigationPage SelectedPage
        {
            get => m_selected;
            set
            {
                if (ReferenceEquals(value, m_selected))
                    return;
                var changing = new SelectedPageChangingEventArgs(m_selected, value);
                SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel)
                    return;
                var old = m_selected;
                m_selected = value;
                foreach (var page in Pages)
                    page.Visible = ReferenceEquals(page, value);
                (value as Control)?.BringToFront();
                SelectedPageChanged?.Invoke(this, new SelectedPageChangedEventArgs(old, value));
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        internal void PageAdded(NavigationPageBase page)
        {
            if (!Controls.Contains(page))
                Controls.Add(page);
            page.Dock = DockStyle.Fill;
            if (m_selected == null)
                m_selected = page;
            page.Visible = ReferenceEquals(page, m_selected);
        }
    }

    public class TabNavigationPage : NavigationPage
    {
        public TabNavigationPage()
        {
            Dock = DockStyle.Fill;
        }

        public Padding BackgroundPadding { get => Padding; set => Padding = value; }

        public System.Drawing.Image Image { get; set; }

        public ItemShowMode ItemShowMode { get; set; }

        public TabNavigationPageProperties Properties { get; } = new TabNavigationPageProperties();
    }

    /// <summary>A navigation frame with a strip of page captions on top: clicking a caption shows its page.</summary>
    public class TabPane : NavigationFrame
    {
        public System.Drawing.Size RegularSize { get => Size; set => Size = value; }
        private readonly ToolStrip m_headers = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };

        public TabPane()
        {
            Controls.Add(m_headers);
            ControlAdded += (sender, e) =>
            {
                if (e.Control is NavigationPageBase page)
                {
                    var header = new ToolStripButton(page.Caption ?? page.Text) { Tag = page };
                    header.Click += (s, a) => SelectedPage = page;
                    m_headers.Items.Add(header);
                    m_headers.SendToBack();
                }
            };
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            foreach (ToolStripItem header in m_headers.Items)
                header.Text = ((NavigationPageBase)header.Tag).Caption ?? ((NavigationPageBase)header.Tag).Text;
            base.OnLayout(levent);
        }
    }
}

namespace DevExpress.Utils.Animation
{
    /// <summary>The transitions a navigation frame takes, as the animations of this stand-in.</summary>
    public static class Transitions
    {
        public const DevExpress.XtraBars.Navigation.TransitionAnimation Dissolve = DevExpress.XtraBars.Navigation.TransitionAnimation.Dissolve;
        public const DevExpress.XtraBars.Navigation.TransitionAnimation SlideFade = DevExpress.XtraBars.Navigation.TransitionAnimation.SlideFade;
    }
}
