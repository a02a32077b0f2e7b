// Stand-in for the DevExpress XtraWizard library: a wizard is a panel showing one page at a time above Back, Next/Finish and
// Cancel buttons; leaving a page raises its validation and the control's page-changing events, which may keep the page.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }

    public class BaseWizardPage : Panel
    {
        private bool m_allowNext = true;
        private bool m_allowBack = true;

        public BaseWizardPage()
        {
            Dock = DockStyle.Fill;
        }

        internal WizardControl Wizard { get; set; }

        public bool AllowNext { get => m_allowNext; set { m_allowNext = value; Wizard?.UpdateButtons(); } }
        public bool AllowBack { get => m_allowBack; set { m_allowBack = value; Wizard?.UpdateButtons(); } }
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

    public class WizardPage : BaseWizardPage
    {
        public string DescriptionText { get; set; }
    }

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

    /// <summary>One of the wizard's command buttons, as the customize event hands it out.</summary>
    public class WizardButton
    {
        internal WizardButton(Button button) { Button = button; }
        public Button Button { get; }
        public string Text { get => Button.Text; set => Button.Text = value; }
        public bool Visible { get => Button.Visible; set => Button.Visible = value; }
        public bool Enabled { get => Button.Enabled; set => Button.Enabled = value; }
        public Point Location { get => Button.Location; set => Button.Location = value; }
    }

    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        internal CustomizeCommandButtonsEventArgs(BaseWizardPage page, WizardButton prev, WizardButton next, WizardButton finish, WizardButton cancel)
        {
            Page = page;
            PrevButton = prev;
            NextButton = next;
            FinishButton = finish;
            CancelButton = cancel;
        }
        public BaseWizardPage Page { get; }
        public WizardButton PrevButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }
    }
    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    public class WizardControl : Panel, ISupportInitialize
    {
        private readonly Panel m_pageHost = new Panel { Dock = DockStyle.Fill };
        private readonly Label m_title = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(Control.DefaultFont.FontFamily, 11f, FontStyle.Bold), Padding = new Padding(8, 8, 0, 0) };
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        private readonly Button m_cancel = new Button { Text = "Cancel" };
        private readonly Button m_finish = new Button { Text = "Finish", Visible = false };
        private readonly Button m_next = new Button { Text = "Next >" };
        private readonly Button m_back = new Button { Text = "< Back" };
        private BaseWizardPage m_selected;
        private BaseWizardPage m_next_override;
        private BaseWizardPage m_prev_override;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            m_buttons.Controls.AddRange(new Control[] { m_cancel, m_finish, m_next, m_back });
            Controls.Add(m_pageHost);
            Controls.Add(m_title);
            Controls.Add(m_buttons);
            m_next.Click += (s, e) => Move(Direction.Forward);
            m_back.Click += (s, e) => Move(Direction.Backward);
            m_finish.Click += (s, e) =>
            {
                if (m_selected == null || m_selected.Validate(Direction.Forward))
                    FinishClick?.Invoke(this, new CancelEventArgs());
            };
            m_cancel.Click += (s, e) => CancelClick?.Invoke(this, new CancelEventArgs());
        }

        public WizardPageCollection Pages { get; }
        public string FinishText { get => m_finish.Text; set => m_finish.Text = value; }
        public string NextText { get => m_next.Text; set => m_next.Text = value; }
        public string PreviousText { get => m_back.Text; set => m_back.Text = value; }
        public string CancelText { get => m_cancel.Text; set => m_cancel.Text = value; }
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public event EventHandler NextClick;
        public event EventHandler PrevClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;

        public BaseWizardPage SelectedPage
        {
            get => m_selected;
            set => Show(value, Direction.Forward);
        }

        public int SelectedPageIndex => m_selected == null ? -1 : Pages.IndexOf(m_selected);

        /// <summary>The page Next goes to from the selected page (once).</summary>
        public void SetNextPage(BaseWizardPage page) { m_next_override = page; }

        /// <summary>The page Back goes to from the selected page (once).</summary>
        public void SetPreviousPage(BaseWizardPage page) { m_prev_override = page; }

        public void BeginInit() { }
        public void EndInit() { }

        internal void PageAdded(BaseWizardPage page)
        {
            page.Wizard = this;
            page.Visible = false;
            m_pageHost.Controls.Add(page);
            if (m_selected == null)
                Show(page, Direction.Forward, false);
        }

        private void Move(Direction direction)
        {
            if (m_selected == null)
                return;
            if (!m_selected.Validate(direction))
                return;
            (direction == Direction.Forward ? NextClick : PrevClick)?.Invoke(this, EventArgs.Empty);
            int index = Pages.IndexOf(m_selected);
            BaseWizardPage target = direction == Direction.Forward
                ? m_next_override ?? (index + 1 < Pages.Count ? Pages[index + 1] : null)
                : m_prev_override ?? (index > 0 ? Pages[index - 1] : null);
            if (target != null)
                Show(target, direction);
        }

        private void Show(BaseWizardPage page, Direction direction, bool raise = true)
        {
            if (page == null || ReferenceEquals(page, m_selected))
                return;
            BaseWizardPage previous = m_selected;
            if (raise)
            {
                var changing = new WizardPageChangingEventArgs(previous, page, direction);
                SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel)
                    return;
                page = changing.Page ?? page;
            }
            m_next_override = m_prev_override = null;
            if (previous != null)
                previous.Visible = false;
            m_selected = page;
            page.Visible = true;
            page.BringToFront();
            m_title.Text = page.Text;
            page.RaiseInit();
            UpdateButtons();
            if (raise)
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(previous, page, direction));
        }

        internal void UpdateButtons()
        {
            if (m_selected == null)
                return;
            bool last = m_selected is CompletionWizardPage || Pages.IndexOf(m_selected) == Pages.Count - 1;
            m_back.Visible = true;
            m_back.Enabled = m_selected.AllowBack && Pages.IndexOf(m_selected) > 0;
            m_next.Visible = !last;
            m_next.Enabled = m_selected.AllowNext;
            m_finish.Visible = last;
            m_finish.Enabled = m_selected.AllowFinish;
            m_cancel.Visible = true;
            m_cancel.Enabled = m_selected.AllowCancel;
            CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(m_selected, new WizardButton(m_back), new WizardButton(m_next), new WizardButton(m_finish), new WizardButton(m_cancel)));
        }
    }
}
