// Stand-in for the DevExpress XtraWizard library (not served by NuGet): a wizard is a panel showing one page at a time under its
// title and description, above Back, Next/Finish and Cancel buttons; leaving a page raises its validation and the control's
// page-changing events, which may keep the page or redirect the move.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }

    /// <summary>A wizard page: a panel holding the page's controls, with the title and description shown above it.</summary>
    public class BaseWizardPage : Panel
    {
        private bool m_allowNext = true;
        private bool m_allowBack = true;
        private string m_descriptionText = string.Empty;

        internal WizardControl Wizard { get; set; }

        private WizardControl Owner => Wizard ?? Parent as WizardControl;

        public string DescriptionText
        {
            get { return m_descriptionText; }
            set { m_descriptionText = value ?? string.Empty; Owner?.UpdateTitle(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Owner?.UpdateTitle(); }
        }

        [Browsable(true)]
        public bool AllowNext { get => m_allowNext; set { m_allowNext = value; Owner?.UpdateButtons(); } }
        public bool AllowBack { get => m_allowBack; set { m_allowBack = value; Owner?.UpdateButtons(); } }
        public bool AllowCancel { get; set; } = true;
        public bool AllowFinish { get; set; } = true;
        public event WizardPageValidatingEventHandler PageValidating;
        public event EventHandler PageCommit;
        public event EventHandler PageInit;

        internal bool Validate(Direction direction)
        {
            var e = new WizardPageValidatingEventArgs(direction);
            PageValidating?.Invoke(this, e);
            if (e.Valid && direction == Direction.Forward)
                PageCommit?.Invoke(this, EventArgs.Empty);
            return e.Valid;
        }

        internal void RaiseInit() { PageInit?.Invoke(this, EventArgs.Empty); }
    }

    public class WizardPage : BaseWizardPage { }

    public class WelcomeWizardPage : BaseWizardPage
    {
        public string IntroductionText { get; set; }
        public string ProceedText { get; set; }
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        public string FinishText { get; set; }
        public string ProceedText { get; set; }
    }

    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        private readonly WizardControl m_owner;

        internal WizardPageCollection(WizardControl owner) { m_owner = owner; }

        public void AddRange(BaseWizardPage[] pages) { foreach (BaseWizardPage page in pages) Add(page); }

        protected override void InsertItem(int index, BaseWizardPage item)
        {
            base.InsertItem(index, item);
            m_owner.PageAdded(item);
        }
    }

    public class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction) { Direction = direction; }
        public Direction Direction { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

    public class WizardPageChangingEventArgs : CancelEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage;
            Page = page;
            Direction = direction;
        }

        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
    }

    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage;
            Page = page;
            Direction = direction;
        }

        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; }
        public Direction Direction { get; }
    }

    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    /// <summary>One of the wizard's command buttons (a child of the wizard control).</summary>
    public class WizardButton : Button
    {
        public Button Button => this;
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
    }

    public class WizardAppearanceCollection
    {
        public AppearanceObject PageTitle { get; } = new AppearanceObject();
        public AppearanceObject ExteriorPageTitle { get; } = new AppearanceObject();
        public AppearanceObject Page { get; } = new AppearanceObject();
    }

    public class WizardViewInfo
    {
        public WizardViewInfo(WizardControl wizard) { Wizard = wizard; }
        public WizardControl Wizard { get; }
    }

    /// <summary>The command buttons of the page being shown, which a handler may hide, disable, move or relabel.</summary>
    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        public CustomizeCommandButtonsEventArgs(WizardViewInfo viewInfo, BaseWizardPage page)
            : this(page, viewInfo.Wizard.PrevButton, viewInfo.Wizard.NextButton, viewInfo.Wizard.FinishButton, viewInfo.Wizard.CancelButton)
        {
            ViewInfo = viewInfo;
        }

        internal CustomizeCommandButtonsEventArgs(BaseWizardPage page, WizardButton prev, WizardButton next, WizardButton finish, WizardButton cancel)
        {
            Page = page;
            PrevButton = prev;
            NextButton = next;
            FinishButton = finish;
            CancelButton = cancel;
        }

        public WizardViewInfo ViewInfo { get; }
        public BaseWizardPage Page { get; }
        public WizardButton PrevButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }
    }

    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    public delegate void CustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    public class WizardControl : Panel, ISupportInitialize
    {
        private readonly Panel m_header = new Panel { Dock = DockStyle.Top, Height = 56 };
        private readonly Label m_title = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 24, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label m_description = new Label { AutoSize = false, Dock = DockStyle.Fill };
        private const int ButtonBarHeight = 40;
        private BaseWizardPage m_selectedPage;
        private BaseWizardPage m_next_override;
        private BaseWizardPage m_prev_override;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            PrevButton = new WizardButton { Text = "< Back" };
            NextButton = new WizardButton { Text = "Next >" };
            FinishButton = new WizardButton { Text = "Finish", Visible = false };
            CancelButton = new WizardButton { Text = "Cancel" };
            m_header.Controls.Add(m_description);
            m_header.Controls.Add(m_title);
            Controls.Add(m_header);
            // The buttons are the control's own children (callers look for them there), placed along the bottom edge.
            Controls.AddRange(new Control[] { PrevButton, NextButton, FinishButton, CancelButton });

            PrevButton.Click += (s, e) => Move(Direction.Backward);
            NextButton.Click += (s, e) => Move(Direction.Forward);
            FinishButton.Click += (s, e) => Finish();
            CancelButton.Click += (s, e) => CancelClick?.Invoke(this, new CancelEventArgs());
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = ClientSize.Width - 8;
            foreach (var button in new[] { CancelButton, FinishButton, NextButton, PrevButton })
            {
                if (!button.Visible)
                    continue;
                x -= button.Width;
                button.Location = new Point(x, ClientSize.Height - ButtonBarHeight + 8);
                x -= 6;
            }
            foreach (var page in Pages)
                page.Bounds = new Rectangle(0, m_header.Height, ClientSize.Width, Math.Max(0, ClientSize.Height - m_header.Height - ButtonBarHeight));
        }

        public WizardPageCollection Pages { get; }
        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();
        public WizardButton PrevButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }
        public string FinishText { get => FinishButton.Text; set => FinishButton.Text = value; }
        public string NextText { get => NextButton.Text; set => NextButton.Text = value; }
        public string PreviousText { get => PrevButton.Text; set => PrevButton.Text = value; }
        public string CancelText { get => CancelButton.Text; set => CancelButton.Text = value; }

        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public event EventHandler NextClick;
        public event EventHandler PrevClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;

        public BaseWizardPage SelectedPage
        {
            get { return m_selectedPage ?? (Pages.Count > 0 ? Pages[0] : null); }
            set { Show(value, Direction.Forward); }
        }

        public int SelectedPageIndex => SelectedPage == null ? -1 : Pages.IndexOf(SelectedPage);

        /// <summary>The page Next goes to from the selected page (once).</summary>
        public void SetNextPage(BaseWizardPage page) { m_next_override = page; }

        /// <summary>The page Back goes to from the selected page (once).</summary>
        public void SetPreviousPage(BaseWizardPage page) { m_prev_override = page; }

        /// <summary>Goes to the next page, as the Next button does.</summary>
        public void SetNextPage() { Move(Direction.Forward); }

        /// <summary>Goes to the previous page, as the Back button does.</summary>
        public void SetPreviousPage() { Move(Direction.Backward); }

        public void BeginInit() { }
        public void EndInit() { }

        internal void PageAdded(BaseWizardPage page)
        {
            page.Wizard = this;
            if (page.Parent != this)
                Controls.Add(page);
            if (m_selectedPage == null && Pages.Count == 1)
                Show(page, Direction.Forward, false);
            else
                page.Visible = page == SelectedPage;
            // a page added after the selected one may make it no longer the last
            UpdateButtons();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage page)
            {
                page.Visible = page == SelectedPage;
                PerformLayout();
            }
        }

        internal void UpdateTitle()
        {
            m_title.Text = SelectedPage?.Text ?? string.Empty;
            m_description.Text = SelectedPage?.DescriptionText ?? string.Empty;
        }

        private void Move(Direction direction)
        {
            var current = SelectedPage;
            if (current == null)
                return;
            if (!current.Validate(direction))
                return;
            (direction == Direction.Forward ? NextClick : PrevClick)?.Invoke(this, EventArgs.Empty);
            int index = Pages.IndexOf(current);
            BaseWizardPage target = direction == Direction.Forward
                ? m_next_override ?? (index + 1 < Pages.Count ? Pages[index + 1] : null)
                : m_prev_override ?? (index > 0 ? Pages[index - 1] : null);
            if (target != null)
                Show(target, direction);
        }

        private void Show(BaseWizardPage page, Direction direction, bool raise = true)
        {
            if (page == null || ReferenceEquals(page, m_selectedPage))
                return;
            BaseWizardPage previous = m_selectedPage;
            if (raise)
            {
                var changing = new WizardPageChangingEventArgs(previous, page, direction);
                SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel)
                    return;
                page = changing.Page ?? page;
            }
            m_next_override = m_prev_override = null;
            m_selectedPage = page;
            foreach (var p in Pages)
                p.Visible = p == page;
            page.BringToFront();
            UpdateTitle();
            page.RaiseInit();
            UpdateButtons();
            if (raise)
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(previous, page, direction));
        }

        internal void UpdateButtons()
        {
            var page = SelectedPage;
            if (page == null)
                return;
            int index = Pages.IndexOf(page);
            bool last = page is CompletionWizardPage || index == Pages.Count - 1;
            PrevButton.Visible = true;
            PrevButton.Enabled = page.AllowBack && index > 0;
            NextButton.Visible = !last;
            NextButton.Enabled = page.AllowNext;
            FinishButton.Visible = last;
            FinishButton.Enabled = page.AllowFinish;
            CancelButton.Visible = true;
            CancelButton.Enabled = page.AllowCancel;
            CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(new WizardViewInfo(this), page));
            PerformLayout();
        }

        private void Finish()
        {
            var current = SelectedPage;
            if (current != null && !current.Validate(Direction.Forward))
                return;
            FinishClick?.Invoke(this, new CancelEventArgs());
        }
    }
}
