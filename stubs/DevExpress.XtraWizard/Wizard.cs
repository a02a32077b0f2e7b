// Stand-in for the DevExpress wizard control (XtraWizard, not served by NuGet): a panel that shows one page at a time under its
// title and description, with Back, Next, Finish and Cancel buttons; each move is validated by the page and may be redirected.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }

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

    /// <summary>A wizard page: a panel holding the page's controls, with the title and description shown above it.</summary>
    public class BaseWizardPage : Panel
    {
        private string m_descriptionText = string.Empty;

        public event WizardPageValidatingEventHandler PageValidating;

        public string DescriptionText
        {
            get { return m_descriptionText; }
            set { m_descriptionText = value ?? string.Empty; (Parent as WizardControl)?.UpdateTitle(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; (Parent as WizardControl)?.UpdateTitle(); }
        }

        [Browsable(true)]
        public bool AllowNext { get; set; } = true;

        internal bool Validate(Direction direction)
        {
            var e = new WizardPageValidatingEventArgs(direction);
            PageValidating?.Invoke(this, e);
            return e.Valid;
        }
    }

    public class WizardPage : BaseWizardPage { }

    public class WelcomeWizardPage : BaseWizardPage { }

    public class CompletionWizardPage : BaseWizardPage { }

    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        public void AddRange(BaseWizardPage[] pages) { foreach (var page in pages) Add(page); }
    }

    /// <summary>One of the wizard's command buttons.</summary>
    public class WizardButton : Button
    {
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

    /// <summary>The command buttons of the page being shown, which a handler may hide or disable.</summary>
    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        public CustomizeCommandButtonsEventArgs(WizardViewInfo viewInfo, BaseWizardPage page)
        {
            ViewInfo = viewInfo;
            Page = page;
        }

        public WizardViewInfo ViewInfo { get; }
        public BaseWizardPage Page { get; }
        public WizardButton PrevButton => ViewInfo.Wizard.PrevButton;
        public WizardButton NextButton => ViewInfo.Wizard.NextButton;
        public WizardButton FinishButton => ViewInfo.Wizard.FinishButton;
        public WizardButton CancelButton => ViewInfo.Wizard.CancelButton;
    }

    public delegate void CustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    public class WizardControl : Panel
    {
        private readonly Panel m_header = new Panel { Dock = DockStyle.Top, Height = 56 };
        private readonly Label m_title = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 24, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label m_description = new Label { AutoSize = false, Dock = DockStyle.Fill };
        private const int ButtonBarHeight = 40;
        private BaseWizardPage m_selectedPage;

        public WizardControl()
        {
            PrevButton = new WizardButton { Text = "< Back" };
            NextButton = new WizardButton { Text = "Next >" };
            FinishButton = new WizardButton { Text = "Finish" };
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

        public WizardPageCollection Pages { get; } = new WizardPageCollection();
        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();
        public WizardButton PrevButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }

        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public event CustomizeCommandButtonsEventHandler CustomizeCommandButtons;
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;

        public BaseWizardPage SelectedPage
        {
            get { return m_selectedPage ?? (Pages.Count > 0 ? Pages[0] : null); }
            set { ShowPage(value); }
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

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowPage(SelectedPage);
        }

        internal void UpdateTitle()
        {
            m_title.Text = SelectedPage?.Text ?? string.Empty;
            m_description.Text = SelectedPage?.DescriptionText ?? string.Empty;
        }

        private void ShowPage(BaseWizardPage page)
        {
            if (page == null)
                return;
            m_selectedPage = page;
            foreach (var p in Pages)
                p.Visible = p == page;
            UpdateTitle();

            int index = Pages.IndexOf(page);
            PrevButton.Visible = true;
            PrevButton.Enabled = index > 0;
            NextButton.Visible = index < Pages.Count - 1;
            FinishButton.Visible = index == Pages.Count - 1;
            CancelButton.Visible = true;
            CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(new WizardViewInfo(this), page));
            PerformLayout();
        }

        private void Move(Direction direction)
        {
            var current = SelectedPage;
            if (current == null)
                return;
            if (direction == Direction.Forward && !current.Validate(direction))
                return;

            int index = Pages.IndexOf(current) + (direction == Direction.Forward ? 1 : -1);
            if (index < 0 || index >= Pages.Count)
                return;

            var changing = new WizardPageChangingEventArgs(current, Pages[index], direction);
            SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel || changing.Page == null)
                return;

            ShowPage(changing.Page);
            SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(current, changing.Page, direction));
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
