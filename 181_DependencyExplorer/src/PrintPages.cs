// Used by the print page controllers, the print form's controller and the explorer control: the
// printer, layout, page and custom text pages of the print dialog, each a user control holding the values its controller
// loads and stores (shown and edited in a property grid; an edit goes to the print preview), and the print dialog that
// shows them beside the print preview.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.DependencyExplorer.Controller.Controls;
using SelsaRen.Common.DependencyExplorer.Controller.Forms;
using SelsaRen.Common.DependencyExplorer.View.Controls.Print;
using yWorks.Controls;

namespace SelsaRen.Common.DependencyExplorer.View.Controls.Print
{
    public class Printer : XtraUserControl
    {
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly PrinterController m_controller;

        public Printer()
        {
            Printers = new ComboBoxEdit();
            m_controller = new PrinterController(this);
            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = this,
                BrowsableAttributes = new AttributeCollection(new CategoryAttribute(OptionsCategory)) };
            m_grid.PropertyValueChanged += (sender, e) => SetCurrentValues();
            Controls.Add(m_grid);
        }

        public ComboBoxEdit Printers { get; }
        [Category(OptionsCategory)]
        public string PrinterName { get; set; }
        [Category(OptionsCategory)]
        public bool BlackOrWhite { get; set; }
        [Category(OptionsCategory)]
        public int NumberOfCopies { get; set; }
        public EventHandler ValueChanged;

        public void LoadValues()
        {
            m_controller.LoadValues();
            m_grid.Refresh();
        }
        public void SetCurrentValues() => m_controller.SetCurrentValues();
        public void SetValues() => m_controller.SetValues();
    }

    public class Layout : XtraUserControl
    {
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly LayoutController m_controller;

        public Layout()
        {
            m_controller = new LayoutController(this);
            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = this,
                BrowsableAttributes = new AttributeCollection(new CategoryAttribute(OptionsCategory)) };
            m_grid.PropertyValueChanged += (sender, e) => SetCurrentValues();
            Controls.Add(m_grid);
        }

        [Category(OptionsCategory)]
        public int ImageScaleSelectedIndex { get; set; }
        [Category(OptionsCategory)]
        public int ManualScale { get; set; }
        [Category(OptionsCategory)]
        public int PrintSelectedIndex { get; set; }
        [Category(OptionsCategory)]
        public bool IncludePageNumber { get; set; }
        public EventHandler ValueChanged;

        public void LoadValues()
        {
            m_controller.LoadValues();
            m_grid.Refresh();
        }
        public void SetCurrentValues() => m_controller.SetCurrentValues();
        public void SetValues() => m_controller.SetValues();
    }

    public class Page : XtraUserControl
    {
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly PageController m_controller;

        public Page()
        {
            m_controller = new PageController(this);
            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = this,
                BrowsableAttributes = new AttributeCollection(new CategoryAttribute(OptionsCategory)) };
            m_grid.PropertyValueChanged += (sender, e) => SetCurrentValues();
            Controls.Add(m_grid);
        }

        [Category(OptionsCategory)]
        public string UnitText { get; set; } = string.Empty;
        [Category(OptionsCategory)]
        public string A3Tooltip { get; set; }
        [Category(OptionsCategory)]
        public string A4Tooltip { get; set; }
        [Category(OptionsCategory)]
        public int PageSizeSelectedIndex { get; set; }
        [Category(OptionsCategory)]
        public int OrientationSelectedIndex { get; set; }
        [Category(OptionsCategory)]
        public float MarginTop { get; set; }
        [Category(OptionsCategory)]
        public float MarginBottom { get; set; }
        [Category(OptionsCategory)]
        public float MarginLeft { get; set; }
        [Category(OptionsCategory)]
        public float MarginRight { get; set; }
        public EventHandler ValueChanged;

        public void LoadValues()
        {
            m_controller.LoadValues();
            m_grid.Refresh();
        }
        public void SetCurrentValues() => m_controller.SetCurrentValues();
        public void SetValues() => m_controller.SetValues();
    }

    public class CustomText : XtraUserControl
    {
        private readonly ComboBoxEdit m_font = new ComboBoxEdit();
        private readonly ComboBoxEdit m_fontSize = new ComboBoxEdit();
        private readonly ComboBoxEdit m_imagePosition = new ComboBoxEdit();
        private readonly ComboBoxEdit m_dateTimePosition = new ComboBoxEdit();
        private readonly ComboBoxEdit m_headerAndFooter = new ComboBoxEdit();
        private readonly ComboBoxEdit m_dateTimeFormat = new ComboBoxEdit();
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly CustomTextController m_controller;

        public CustomText()
        {
            ImageBtn = new ButtonEdit();
            ImageBtn.Properties.Buttons.Add(new EditorButton());
            m_controller = new CustomTextController(this);
            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = this,
                BrowsableAttributes = new AttributeCollection(new CategoryAttribute(OptionsCategory)) };
            m_grid.PropertyValueChanged += (sender, e) => SetCurrentValues();
            Controls.Add(m_grid);
            m_controller.ApplyUILanguage();
        }

        public ComboBoxItemCollection FontItems => m_font.Properties.Items;
        public ComboBoxItemCollection FontSizeItems => m_fontSize.Properties.Items;
        public ComboBoxItemCollection ImagePositionItems => m_imagePosition.Properties.Items;
        public ComboBoxItemCollection DateTimePositionItems => m_dateTimePosition.Properties.Items;
        public ComboBoxItemCollection HeaderAndFooterItems => m_headerAndFooter.Properties.Items;
        public ComboBoxItemCollection DateTimeFormatItems => m_dateTimeFormat.Properties.Items;
        public ButtonEdit ImageBtn { get; }

        [Category(OptionsCategory)]
        public string DateTimeFormat { get; set; }
        [Category(OptionsCategory)]
        public string DateTimePosition { get; set; }
        [Category(OptionsCategory)]
        public string ImgPosition { get; set; }
        [Category(OptionsCategory)]
        public string ImgPath { get; set; }
        [Category(OptionsCategory)]
        public string HeaderFooterPosition { get; set; }
        [Category(OptionsCategory)]
        public string HeaderFooterText { get; set; }
        [Category(OptionsCategory)]
        public bool Bold { get; set; }
        [Category(OptionsCategory)]
        public bool Italic { get; set; }
        [Category(OptionsCategory)]
        public bool Underline { get; set; }
        [Category(OptionsCategory)]
        public bool AlignLeft { get; set; }
        [Category(OptionsCategory)]
        public bool AlignCenter { get; set; }
        [Category(OptionsCategory)]
        public bool AlignRight { get; set; }
        [Category(OptionsCategory)]
        public Color SelectedColor { get; set; }
        [Category(OptionsCategory)]
        public int SelectedFontSize { get; set; }
        [Category(OptionsCategory)]
        public string SelectedFont { get; set; }
        [Category(OptionsCategory)]
        public string Watermark { get; set; }
        public Image BoldButtonImage { get; set; }
        public Image ItalicButtonImage { get; set; }
        public Image UnderlineButtonImage { get; set; }
        public Image AligntLeftButtonImage { get; set; }
        public Image AlignCenterButtonImage { get; set; }
        public Image AlignRightButtonImage { get; set; }
        public EventHandler ValueChanged;

        public void LoadValues()
        {
            m_controller.LoadValues();
            m_grid.Refresh();
        }
        public void SetCurrentValues() => m_controller.SetCurrentValues();
        public void SetValues() => m_controller.SetValues();
    }
}

namespace SelsaRen.Common.DependencyExplorer.View.UI
{
    public class PrintForm : XtraForm
    {
        private readonly NavigationFrame m_frame = new NavigationFrame { Dock = DockStyle.Fill };
        private readonly PrintPreviewControl m_preview = new PrintPreviewControl { Dock = DockStyle.Right, Width = 400 };
        private readonly Printer m_printer = new Printer { Dock = DockStyle.Fill };
        private readonly Layout m_layout = new Layout { Dock = DockStyle.Fill };
        private readonly Page m_page = new Page { Dock = DockStyle.Fill };
        private readonly CustomText m_customText = new CustomText { Dock = DockStyle.Fill };
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly PrintFormController m_controller;

        public PrintForm(GraphControl graphControl)
        {
            GraphControl = graphControl;
            PagePrinter = new NavigationPage();
            PageLayout = new NavigationPage();
            PagePage = new NavigationPage();
            PageCustomText = new NavigationPage();
            PagePrinter.Controls.Add(m_printer);
            PageLayout.Controls.Add(m_layout);
            PagePage.Controls.Add(m_page);
            PageCustomText.Controls.Add(m_customText);
            m_frame.Pages.Add(PagePrinter);
            m_frame.Pages.Add(PageLayout);
            m_frame.Pages.Add(PagePage);
            m_frame.Pages.Add(PageCustomText);

            var tabs = new ListBox { Dock = DockStyle.Left, Width = 100 };
            tabs.Items.AddRange(new object[] { "Printer", "Layout", "Page", "Custom text" });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var btnClose = new SimpleButton { Text = "Close", DialogResult = DialogResult.Cancel };
            var btnPrint = new SimpleButton { Text = "Print" };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnPrint);
            Controls.Add(m_frame);
            Controls.Add(m_preview);
            Controls.Add(tabs);
            Controls.Add(buttons);
            ClientSize = new Size(900, 560);

            m_controller = new PrintFormController(this);
            m_printer.LoadValues();
            m_layout.LoadValues();
            m_page.LoadValues();
            m_customText.LoadValues();
            m_printer.ValueChanged = m_layout.ValueChanged = m_page.ValueChanged = m_customText.ValueChanged =
                (sender, e) => m_controller.ValueChanged();
            tabs.SelectedIndexChanged += (sender, e) => m_controller.SelectTab(tabs.SelectedIndex);
            tabs.SelectedIndex = 0;
            btnPrint.Click += (sender, e) =>
            {
                m_printer.SetCurrentValues();
                m_layout.SetCurrentValues();
                m_page.SetCurrentValues();
                m_customText.SetCurrentValues();
                m_printer.SetValues();
                if (m_controller.Print())
                    Close();
            };
            FormClosing += (sender, e) => m_controller.ClosingForm();
        }

        public GraphControl GraphControl { get; }
        public NavigationPage PagePrinter { get; }
        public NavigationPage PageLayout { get; }
        public NavigationPage PagePage { get; }
        public NavigationPage PageCustomText { get; }

        public INavigationPage SelectedPage
        {
            get => m_frame.SelectedPage;
            set => m_frame.SelectedPage = value;
        }

        public PrintDocument PrintPreviewDocument
        {
            get => m_preview.Document;
            set => m_preview.Document = value;
        }

        public bool PrintPreviewVisability
        {
            get => m_preview.Visible;
            set => m_preview.Visible = value;
        }
    }
}
