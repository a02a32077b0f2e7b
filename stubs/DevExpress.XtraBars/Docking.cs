// Stand-in for the DevExpress dock manager and dock panels: panels that show at a side of the form when shown, and fold away when hidden.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public partial class DockManager : Component, ISupportInitialize
    {
        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        public List<AutoHideContainer> AutoHideContainers { get; } = new List<AutoHideContainer>();
        public List<DockPanel> HiddenPanels { get; } = new List<DockPanel>();
        public List<string> TopZIndexControls { get; } = new List<string>();
        public BarAndDockingController Controller { get; set; }
        public ContainerControl Form { get; set; }
        public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
        public Helpers.DockMode DockMode { get; set; }
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        public List<DockPanel> Panels { get { return RootPanels.Concat(HiddenPanels).Distinct().ToList(); } }
        public event SizingEventHandler Sizing;
        public void ForceInitialize() { }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The strip at a form edge that holds folded panels; it widens to the panel shown in it.</summary>
    public class AutoHideContainer : Panel
    {
        internal void Fit()
        {
            DockPanel shown = Controls.OfType<DockPanel>().FirstOrDefault(p => p.Visible);
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            int folded = 21;
            if (shown == null)
            {
                if (vertical) Width = folded; else Height = folded;
                return;
            }
            shown.Dock = DockingStyle.Fill;
            if (vertical) Width = Math.Max(folded, shown.OriginalSize.Width);
            else Height = Math.Max(folded, shown.OriginalSize.Height);
        }
    }

    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
    }

    /// <summary>A titled panel; a tabbed panel shows its active child panel.</summary>
    public partial class DockPanel : Panel
    {
        private readonly Label m_title = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private DockVisibility m_visibility = DockVisibility.Visible;
        private DockingStyle m_dock;
        private DockPanel m_activeChild;

        public DockPanel()
        {
            Controls.Add(m_title);
            CustomHeaderButtons = new CustomHeaderButtonCollection(this);
        }

        public CustomHeaderButtonCollection CustomHeaderButtons { get; }
        public event Docking2010.ButtonEventHandler CustomButtonClick;
        public bool AllowBorderColorBlending { get; set; }
        public DevExpress.Utils.DefaultBoolean DockVertical { get; set; }
        public Size FloatSize { get; set; }
        public Point FloatLocation { get; set; }

        internal void AddHeaderButton(Docking2010.IButton button)
        {
            var header = new Button { Text = button.Caption, Dock = DockStyle.Right, AutoSize = true, FlatStyle = FlatStyle.Flat };
            header.Click += (s, e) => CustomButtonClick?.Invoke(this, new Docking2010.ButtonEventArgs(button));
            m_title.Controls.Add(header);
        }

        public Guid ID { get; set; }
        public bool FloatVertical { get; set; }
        public Size OriginalSize { get; set; } = new Size(200, 200);
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public bool Tabbed { get; set; }

        public new DockingStyle Dock
        {
            get { return m_dock; }
            set
            {
                m_dock = value;
                switch (value)
                {
                    case DockingStyle.Top: base.Dock = DockStyle.Top; break;
                    case DockingStyle.Bottom: base.Dock = DockStyle.Bottom; break;
                    case DockingStyle.Left: base.Dock = DockStyle.Left; break;
                    case DockingStyle.Right: base.Dock = DockStyle.Right; break;
                    case DockingStyle.Fill: base.Dock = DockStyle.Fill; break;
                    default: base.Dock = DockStyle.None; break;
                }
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; m_title.Text = value; }
        }

        public DockPanel ActiveChild
        {
            get { return m_activeChild; }
            set
            {
                m_activeChild = value;
                foreach (DockPanel child in Controls.OfType<DockPanel>())
                    child.Visible = child == value;
                m_title.Text = value?.Text ?? Text;
            }
        }

        public DockVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                var changed = m_visibility != value;
                m_visibility = value;
                if (value != DockVisibility.Visible)
                    Hide();
                else
                    Show();
                if (changed)
                    VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(this, value));
            }
        }

        /// <summary>Shows the panel; a panel inside a tabbed panel becomes its active child and shows it.</summary>
        public new void Show()
        {
            Visible = true;
            var owner = Parent as DockPanel;
            if (owner != null)
            {
                m_title.Visible = false;
                owner.ActiveChild = this;
                owner.Show();
                return;
            }
            BringToFront();
            (Parent as AutoHideContainer)?.Fit();
        }

        public new void Hide()
        {
            Visible = false;
            (Parent as AutoHideContainer)?.Fit();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            m_title.SendToBack();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent is AutoHideContainer || Parent is DockPanel)
                Visible = false;
        }
    }
}
