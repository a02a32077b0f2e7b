// Stand-in for DevExpress.XtraRichEdit.RichEditControl: a WinForms RichTextBox with the document, options and services the suite uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { Simple, Draft, PrintLayout }
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
    public enum DocumentLayoutUnit { Document, Twip, Pixel }
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
    public enum RichEditScrollbarVisibility { Auto, Visible, Hidden }

    public class AutoCorrectOptions { public bool DetectUrls { get; set; } public bool ReplaceTextAsYouType { get; set; } }

    public class BehaviorOptions
    {
        public DocumentCapability CreateNew { get; set; }
        public DocumentCapability Drag { get; set; }
        public DocumentCapability Drop { get; set; }
        public DocumentCapability Open { get; set; }
        public DocumentCapability Printing { get; set; }
        public DocumentCapability Save { get; set; }
        public DocumentCapability SaveAs { get; set; }
        public DocumentCapability ShowPopupMenu { get; set; }
        public DocumentCapability Zooming { get; set; }
    }

    public class DocumentCapabilitiesOptions { public DocumentCapability Bookmarks { get; set; } public DocumentCapability Paragraphs { get; set; } }
    public class RulerOptions { public RichEditRulerVisibility Visibility { get; set; } public bool ShowLeftIndent { get; set; } = true; public bool ShowRightIndent { get; set; } = true; public bool ShowTabs { get; set; } = true; }
    public class RtfExportOptions { public bool ExportTheme { get; set; } }
    public class ExportOptions { public RtfExportOptions Rtf { get; } = new RtfExportOptions(); }
    public class SimpleViewLayoutOptions { public bool AllowTablesToExtendIntoMargins { get; set; } = true; }
    public class LayoutOptions { public SimpleViewLayoutOptions SimpleView { get; } = new SimpleViewLayoutOptions(); }
    public class SearchOptions { public int RegExResultMaxGuaranteedLength { get; set; } }

    public class ScrollbarOptions
    {
        private readonly Action m_changed;
        private RichEditScrollbarVisibility m_visibility;
        internal ScrollbarOptions(Action changed) { m_changed = changed; }
        public RichEditScrollbarVisibility Visibility { get { return m_visibility; } set { m_visibility = value; m_changed(); } }
    }

    public class RichEditControlOptions
    {
        internal RichEditControlOptions(Action scrollBarsChanged)
        {
            HorizontalScrollbar = new ScrollbarOptions(scrollBarsChanged);
            VerticalScrollbar = new ScrollbarOptions(scrollBarsChanged);
        }
        public AutoCorrectOptions AutoCorrect { get; } = new AutoCorrectOptions();
        public BehaviorOptions Behavior { get; } = new BehaviorOptions();
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public ScrollbarOptions HorizontalScrollbar { get; }
        public ScrollbarOptions VerticalScrollbar { get; }
        public SearchOptions Search { get; } = new SearchOptions();
        public SpellCheckerOptions SpellChecker { get; } = new SpellCheckerOptions();
        public TableOptions TableOptions { get; } = new TableOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public ExportOptions Export { get; } = new ExportOptions();
        public LayoutOptions Layout { get; } = new LayoutOptions();
    }

    public enum RichEditTableGridLinesVisibility { Auto, Visible, Hidden }
    public class SpellCheckerOptions { public bool AutoDetectDocumentCulture { get; set; } }
    public class TableOptions { public RichEditTableGridLinesVisibility GridLines { get; set; } }

    public class RichEditAppearance { public AppearanceObject Text { get; } = new AppearanceObject(); }

    public class RichEditView { public Color BackColor { get; set; } public Control Control { get; internal set; } }

    public class SimpleView
    {
        private readonly RichTextBox m_box;
        internal SimpleView(RichTextBox box) { m_box = box; }
        public bool WordWrap { get { return m_box.WordWrap; } set { m_box.WordWrap = value; } }
        public Padding Padding { get { return m_box.Margin; } set { m_box.Margin = value; } }
    }

    public class RichEditViews
    {
        internal RichEditViews(RichTextBox box) { SimpleView = new SimpleView(box); }
        public SimpleView SimpleView { get; }
        public DraftView DraftView { get; } = new DraftView();
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu) { Menu = menu; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class RichEditControl : RichTextBox
    {
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();
        private readonly ScrollBarBase m_verticalScrollBar = new ScrollBarBase();
        private bool m_highlighting;

        public RichEditControl()
        {
            Document = new Document(this);
            Options = new RichEditControlOptions(ApplyScrollBars);
            Views = new RichEditViews(this);
            DetectUrls = false;
            ActiveView.Control = this;
        }

        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }

        public Document Document { get; }
        public RichEditControlOptions Options { get; }

        private string m_htmlText = string.Empty;

        /// <summary>The document as HTML: the markup is kept and its text (tags removed, entities decoded) is shown.</summary>
        public string HtmlText
        {
            get { return m_htmlText; }
            set
            {
                m_htmlText = value ?? string.Empty;
                string text = System.Text.RegularExpressions.Regex.Replace(m_htmlText, @"<br\s*/?>|</p>|</div>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", string.Empty);
                Text = System.Net.WebUtility.HtmlDecode(text);
            }
        }
        public RichEditViews Views { get; }
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();
        public RichEditViewType ActiveViewType { get; set; }
        public RichEditView ActiveView { get; } = new RichEditView();
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public bool AcceptsEscape { get; set; }
        public bool AcceptsReturn { get; set; } = true;
        public float DpiX { get { using (Graphics g = CreateGraphics()) return g.DpiX; } }

        public event EventHandler ContentChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event BeforePagePaintEventHandler BeforePagePaint;

        /// <summary>After the box paints its text, the painter a BeforePagePaint handler gives draws the page over it.</summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && BeforePagePaint != null)
            {
                var e = new BeforePagePaintEventArgs();
                BeforePagePaint(this, e);
                if (e.Painter != null)
                    using (Graphics g = CreateGraphics())
                    {
                        e.Painter.Canvas = new API.Layout.Canvas(g);
                        e.Painter.DrawPage(new API.Layout.LayoutPage(ClientRectangle));
                    }
            }
        }
        public object MenuManager { get; set; }

        /// <summary>A right click asks the handlers for the items of the popup menu, then shows it.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || PopupMenuShowing == null)
                return;
            var args = new PopupMenuShowingEventArgs(new DevExpress.Utils.Menu.DXPopupMenu());
            PopupMenuShowing(this, args);
            if (args.Menu.Items.Count > 0)
                args.Menu.Show(this, e.Location);
        }

        /// <summary>The scroll bar that a caller reads by reflection: enabled while the text is taller than the control.</summary>
        internal ScrollBarBase VerticalScrollBar
        {
            get
            {
                m_verticalScrollBar.Enabled = GetPositionFromCharIndex(TextLength).Y + Font.Height > ClientSize.Height;
                m_verticalScrollBar.Maximum = GetPositionFromCharIndex(TextLength).Y + Font.Height;
                return m_verticalScrollBar;
            }
        }

        public void ReplaceService<T>(T service) where T : class
        {
            m_services[typeof(T)] = service;
            m_highlighting = true;
            try
            {
                (service as ISyntaxHighlightService)?.Execute();
            }
            finally
            {
                m_highlighting = false;
            }
        }

        public T GetService<T>() where T : class
        {
            object service;
            return m_services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (m_highlighting)
                return;
            base.OnTextChanged(e);
            m_highlighting = true;
            try
            {
                GetService<ISyntaxHighlightService>()?.Execute();
            }
            finally
            {
                m_highlighting = false;
            }
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Enter && !AcceptsReturn) || (e.KeyCode == Keys.Escape && !AcceptsEscape))
                e.SuppressKeyPress = true;
            base.OnKeyDown(e);
        }

        private void ApplyScrollBars()
        {
            bool horizontal = Options.HorizontalScrollbar.Visibility != RichEditScrollbarVisibility.Hidden;
            bool vertical = Options.VerticalScrollbar.Visibility != RichEditScrollbarVisibility.Hidden;
            ScrollBars = horizontal && vertical ? RichTextBoxScrollBars.Both
                : horizontal ? RichTextBoxScrollBars.Horizontal
                : vertical ? RichTextBoxScrollBars.Vertical
                : RichTextBoxScrollBars.None;
        }
    }
}
